/*
 * Routing destination address: Value[1] holds the destination's id and Value[2] its type tag. The
 * type tag decides which database table Print resolves the id against, whether GetBrush colours
 * it, and how PrintExtra labels the extra strings. Callers fill those extra strings through the
 * AddExtra, SetExtra and AppendExtra family.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

using Wrapper.Trace;

namespace Wrapper
{
    class CCRDest : TraceAddress
    {
        #region members

            // we keep extra informations in this member
            protected List<string> m_Extra;

            // Here we store the port db id in case the port address from which the request was 
            // emited is unknown (=-1) and inactive yet.
            // It happens when CCRoute and LINIT records occur before the physical port address
            // is allocated

            private int m_VirtPort;

        #endregion

        #region propertie

            public int VirtPort { get { return m_VirtPort; } set { m_VirtPort = value; } }

        #endregion

        #region ctor

            public CCRDest(TraceAnalyzerManager M, TraceRecordBase traceRec, uint start_time, object[] value) : base(M, traceRec, start_time, value)
            {
                // m_Extra starts empty rather than null, so IsNullExtra means "no extras yet" and
                // the Add/Set/Append methods can use it at once.
                m_Extra = new List<string>();
            }
        #endregion

        #region methods

            /// <summary>
            /// Returns the raw type tag. The base Print reads the same slot to pick a lookup table.
            /// </summary>
            public virtual string PrintType()
            {
                if (Value[2] == null)
                    return null;

                return (string)Value[2];
            }

            /// <summary>
            /// Non-virtual entry point that dispatches to the virtual Print, so a subclass such as
            /// CCRFw changes what PrintText returns.
            /// </summary>
            public string PrintText()
            {
                return Print();
            }

            public virtual string Print()
            {
                if (Value[2] == null)
                    return null;

                string type = (string)Value[2];
                string ret = "";

                switch (type)
                {
                    case "ROUTER":
                        // Example: a ROUTER row named Main with Id 5 in decimal mode gives "Main
                        // (5)". The next line adds ", RouterType: 2". If the row is missing, only
                        // the bare id "5" (or "0x5" under ForceHex) remains.
                        ret = Print("CCT_ROUTERS", Value[1]);
                        // The empty default makes the RouterType suffix vanish when the row cannot
                        // be resolved, instead of repeating the id.
                        ret += Print("CCT_ROUTERS", "Id", "RouterType", ", RouterType: {0}", Value[1], "");
                        break;
                    case "USER":
                        ret = PrintName("CCT_USERS", Value[1]);
                        break;
                    case "STATION":
                        ret = PrintName("CCT_STATIONS", Value[1]);
                        break;
                    case "PORT":
                        ret = Print("CCT_PORTS", Value[1]);
                        // Same pattern as ROUTER: the name first, then a StackId suffix that is
                        // dropped if the lookup fails.
                        ret += Print("CCT_PORTS", "Id", "StackId", ", StackId: {0}", Value[1], "");
                        break;
                    case "RING_TAB":
                        ret = PrintName("CCT_RING_TABS", Value[1]);
                        break;
                    case "RING_GROUP":
                        ret = PrintName("CCT_RING_GROUPS", Value[1]);
                        break;
                    case "BUNDLE":
                        ret = PrintName("CCT_BUNDLES", Value[1]);
                        break;
                    case "SET":
                        ret = PrintName("CCT_SETS", Value[1]);
                        break;
                    case "DISA":
                        ret = PrintName("SST_DISAS", Value[1]);
                        break;
                    case "MODEM":
                        ret = PrintName("SST_MODEMS", Value[1]);
                        break;
                    case "BIO":
                        // BIO and AUX rows are matched on their Cfg_Id column rather than Id.
                        ret = PrintName("SST_BIOS", "Cfg_Id", Value[1]);
                        break;
                    case "AUX":
                        ret = PrintName("SST_AUXS", "Cfg_Id", Value[1]);
                        break;
                    case "OBJCALLBACK":
                        ret = PrintName("SST_OBJCALLBACKS", Value[1]);
                        break;
                    
                    case "FW":
                        // For FW, Value[1] already holds text and is shown without any table
                        // lookup.
                        ret = (string) Value[1];
                        break;

                    case "AUTOCLIP":
                        ret = PrintName("CCT_AC_ROUTERS", Value[1]);
                    break;

                    case "COMPLEX_ROUTER":
                        ret = PrintName("CCT_COMPLEX_ROUTERS", Value[1]);
                    break;

                    case "HTTPSMS_CALLBACK":
                        ret = PrintName("SST_HTTPSMS_CALLBACKS", Value[1]);
                    break;

                    default:
                        // Unknown type tags skip the database entirely and show the id as-is.
                        ret = Value[1].ToString();
                        break;
                }

                // With times enabled, the result reads "[Main (5), RouterType: 2 : <start time>]"
                // using the configured time format; otherwise it is only bracketed.
                if (m_Tm.m_Preferences.m_ShowTimesForObjects)
                {
                    return String.Format("[{0} : {1}]", ret, m_Tm.FormatTraceTime(StartTime, m_Tm.m_Preferences.m_TimeType));
                }

                return String.Format("[{0}]", ret);
            }

            /// <summary>
            /// Returns one display line per extra string, or null when the type has no extras
            /// layout. A null Value[2] also ends in the default branch and gives null.
            /// </summary>
            public virtual string[] PrintExtra()
            {
                if (m_Extra == null)
                    return null;

                string type = (string)Value[2];
                // Sized to m_Extra.Count. For BUNDLE and RING_TAB, only slot 0 is filled and the
                // rest stay null.
                string[] a = new string[m_Extra.Count];
                int i;

                switch (type)
                {
                    case "ROUTER":
                        if (m_Extra.Count > 0)
                        {
                            // ROUTER extras: slot 0 is the router record id, or "Default", and is
                            // labelled. Every later slot is copied through unchanged.
                            if (m_Extra[0] == "Default")
                                a[0] = "Router rec : Default";
                            else
                                a[0] = String.Format("Router rec, Id: {0} ", m_Extra[0]);

                            for (i = 1; i < m_Extra.Count; i++)
                                a[i] = m_Extra[i];
                        }
                        break;

                    case "BUNDLE":
                        if (m_Extra.Count > 0)
                            a[0] = String.Format("Bundle rec, Id : {0}", m_Extra[0]);

                        break;

                    case "RING_TAB":
                        if (m_Extra.Count > 0)
                            a[0] = String.Format("Ring tab rec, Id : {0}", m_Extra[0]);

                        break;
                    
                    default :
                        a = null;
                        break;
                }

                return a;
            }


            /// <summary>
            /// Colours ROUTER destinations by RouterType and PORT destinations by StackId, so equal
            /// values share a brush. Anything unresolved or of another type is black.
            /// </summary>
            public virtual Brush GetBrush()
            {
                if (Value[2] == null)
                    return Brushes.Black;

                string type = (string)Value[2];
                object id;

                switch (type)
                {
                    case "ROUTER":
                        // GetColumnVal returns the id itself as a string when the table is
                        // missing, so the colour is then keyed on the id rather than on
                        // RouterType.
                        id = GetColumnVal("CCT_ROUTERS", "Id", "RouterType", Value[1]);
                        if (id == null)
                            return Brushes.Black;
                        return AddressBrushes.GetAddressBrush(id.ToString());

                    case "PORT":
                        id = GetColumnVal("CCT_PORTS", "Id", "StackId", Value[1]);     
                        if (id == null)
                            return Brushes.Black;

                        return AddressBrushes.GetAddressBrush(id.ToString());
                 }

                return Brushes.Black;
            }

     
            // return the destination type
            public virtual string GetCCType()
            {
                // Unlike PrintType, a missing tag yields an empty string, not null.
                if (m_Value[2] != null)
                    return (string)m_Value[2];

                return "";
            }

            public void AddExtra(string Extra)
            {
                m_Extra.Add(Extra);
            }

            /// <summary>
            /// An index past the end appends rather than placing at Idx. Example: with Count 1,
            /// SetExtra(x, 3) stores x at index 1.
            /// </summary>
            public void SetExtra( string Extra, int Idx)
            {
                if (Idx < m_Extra.Count)
                    m_Extra[Idx] = Extra;
                else
                    m_Extra.Add(Extra);
            }

            /// <summary>
            /// Replaces the first extra that starts with Prefix, so one entry per prefix is kept.
            /// If none matches, it appends.
            /// </summary>
            public void AddExtra(string Extra, string Prefix)
            {
                if(m_Extra == null)
                    return;

                for (int i = 0; i < m_Extra.Count; i++)
                    if (m_Extra[i].StartsWith(Prefix))
                    {
                        m_Extra[i] = Extra;
                        return;
                    }

                m_Extra.Add(Extra);
            }

            /// <summary>
            /// Concatenates onto an existing entry. An out-of-range Idx is ignored.
            /// </summary>
            public void AppendExtra(string Extra, int Idx)
            {
                if (Idx < m_Extra.Count)
                    m_Extra[Idx] += Extra;
            }

            public bool IsNullExtra()
            {
                return m_Extra.Count == 0;
            }
            #endregion
        }
}
