/*
 * Defines a tree node for routing display and a serializable set of routing filter preferences.
 * The node keeps its type and text separately, with the shown text being their concatenation. It
 * derives a hash from its tree position. The preferences class starts with every filter inactive
 * except the call filter and CR-only mode.
 */
using System;

using Wrapper.Trace;
using System.Drawing;

namespace Wrapper
{
    class RoutingNode : System.Windows.Forms.TreeNode
    {
        public string m_Type;
        public string m_Text;
        public Brush m_ForeBrush;

        public int m_NextCr;
        public int m_Cr;

        public TraceRecordBase m_TraceRec;

        public int m_Left;

        public RoutingNode(TraceRecordBase traceRec, string Type, string Text)
        {
            m_Type = Type;
            m_Text = Text;
            // The visible text is the plain concatenation with no separator, e.g. Type "USER" and
            // Text " 12" show "USER 12".
            this.Text = Type + Text;
            m_ForeBrush = Brushes.Black;

            // -1 marks that no next CR is set yet.
            m_NextCr = -1;

            m_TraceRec = traceRec;
        }

        // combines level and index, 2 bytes each
        public override int GetHashCode()
        {
            // Packs the node's tree Level into the low 16 bits and its Index among siblings into
            // the high 16 bits. The mask is (1 << 16) - 1 = 65535. Example: Level 2, Index 3 gives
            // 0x00030002 = 196610. Values above 65535 are truncated by the mask.
            int bytes = 2;

            int mask = (1 << 8 * bytes) - 1;
            int seed1 = Level;
            int bits1 = seed1 & mask;
            int seed2 = Index;
            int bits2 = (seed2 & mask) << 8 * bytes;
            int ret = bits1 | bits2;

            return ret;
        }
    }

    #region - RoutingPref class declaration 
        
    /// <summary>
    /// Serializable so the filter settings can be persisted.
    /// </summary>
    [Serializable()]
    public class RoutingPref
    {
        public RoutingSettings.FilterType m_FilterType;
	    public bool m_CrActive;
	    public string m_Cr;
	    public bool m_PortActive;
	    public string m_Port;
	    public bool m_UserActive;
	    public string m_User;
	    public bool m_StationActive;
	    public string m_Station;
	    public bool m_VirtAddrActive;
	    public string m_VirtAddr;
        public bool m_CallFilter;
        public bool m_CrOnly;

	    public RoutingPref()
	    {
		    m_Cr  = "";
		    m_Port = "";
		    m_User = "";
		    m_Station = "";
		    m_VirtAddr = "";
            // Defaults: CR-only and call filtering on, every id filter off with empty text, and
            // filtering by Id.
            m_CrOnly = true;

		    m_CrActive  = false;
            m_CallFilter = true;
		    m_PortActive = false;
		    m_UserActive = false;
		    m_VirtAddrActive = false;
		    m_FilterType = RoutingSettings.FilterType.Id;

	    }
    }
    #endregion
}
