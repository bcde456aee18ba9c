/*
 * Session address keyed by Value[0], used for equality, hashing and join lookup. It records the
 * port, station, user, CPN and CLIP seen for the session, and each setter flags the address as
 * modified. Printing helpers resolve those ids to names through the shared database tables. The
 * static m_StpJoins table, keyed by Value[0], lets GetValue(time) return a joined value once the
 * join's start time is reached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Wrapper.Trace;
using System.Drawing;


namespace Wrapper
{   
    class Stp : TraceAddress
    {
        // We store in a dictionary a History from the StpJoin
        public static Dictionary<int, StpJoin> m_StpJoins = new Dictionary<int, StpJoin>();

        #region members

            // for sessions, port, user, station, clip, cpn
            public string m_From; // from R, B, O or I traces

            /// <summary>
            /// Nullable database ids; null means not yet seen in the trace.
            /// </summary>
            private int? m_Port;
            private string m_Cpn;
            private string m_Clip;
            private int? m_St;
            private int? m_Usr;

            private int? m_PortType;
            private int? m_StType;

            public int m_LastLink;      // used to track the last session
            public int m_FirstLink;     // used to track the first session
            public bool m_WasLinked;
        #endregion

        #region propertie

            public int? Port { get { return m_Port; } set { m_Port = value; m_Modified = true; } }
            public string Cpn { get { return m_Cpn; } set { m_Cpn = value; m_Modified = true; } }
            public string Clip { get { return m_Clip; } set { m_Clip = value; m_Modified = true; } }
            public int? St { get { return m_St; } set { m_St = value; m_Modified = true; } }
            public int? Usr { get { return m_Usr; } set { m_Usr = value; m_Modified = true; } }
            public int? PortType { get { return m_PortType; } set { m_PortType = value; m_Modified = true; } }
            public int? StType { get { return m_StType; } set { m_StType = value; m_Modified = true; } }

        #endregion

        #region ctor

            public Stp(TraceAnalyzerManager M, TraceRecordBase traceRec, uint start_time, object[] value) : base(M, traceRec, start_time, value)
            {
                // -1 means no first or last session has been tracked yet.
                m_LastLink = -1;
                m_FirstLink = -1;

                m_WasLinked = false;
            }

        #endregion

        #region methods

            /// <summary>
            /// Equality depends only on Value[0] read as an int, matching GetHashCode, so two Stp
            /// objects with the same first value act as the same key.
            /// </summary>
            public override bool Equals(object obj)
            {
                Stp o = obj as Stp;
                if (o == null)
                    return false;

                if((int)o.Value[0] == (int)Value[0])
                    return true;

                return false;
            }

            public override int GetHashCode()
            {
                // A null or empty value array hashes to -1 instead of indexing into it.
                if (m_Value == null)
                    return -1;

                if (m_Value.Length == 0)
                    return -1;

                return (int)m_Value[0];
            }

            //////////////////////////////////////////////////////////
            // Debug handling
            //////////////////////////////////////////////////////////

            public string PrintTime(TracePrintTimeFormat Type)
            {
                StringBuilder sb = new StringBuilder();
                
                // Produces "start : end", where the end reads "inf" while EndTime is still unset.
                sb.AppendFormat("{0} : {1}", PrintTime(AddressTime.Start, Type), PrintTime(AddressTime.End, Type));

                return sb.ToString();
            }

            public string PrintPort()
            {
                // Yields "Name (id)" when the port row resolves, the bare id when it doesn't, and
                // an empty string when m_Port is null.
                return Print("CCT_PORTS", m_Port);
            }

            public string PrintUser()
            {
                return Print("CCT_USERS", m_Usr);
            }

            public string PrintStation()
            {
                return Print("CCT_STATIONS", m_St);
            }

            public string PrintPortType()
            {
                return Print("CCT_PORT_TYPES", m_PortType);
            }

            public string GetPortType()
            {
                return null;
            }

            public string GetCR()
            {
                // Value[0] is formatted in hex or decimal per NumFormat, or returned as "" if the
                // array is empty.
                return PrintValue(0);
            }


            //////////////////////////////////////////////////////////
            // Settings handling
            //////////////////////////////////////////////////////////
        public Color GetPortColor()
            {
                // With format "{0}", a resolved row gives the StackId. An unresolved row gives the
                // port number itself, so the colour is keyed on that. Only a null m_Port yields ""
                // and black.
                string sckId = Print("CCT_PORTS", "Id", "StackId", "{0}", m_Port);

                if (sckId == null || sckId == "")
                    return Color.Black;

                return AddressBrushes.GetAddressColor(sckId);
            }

            // Tries to find a Join for Stp more likely used by CCRUser because an account could have been joined in the middle of an ACCTREQ/PROVIDE
            public int? GetValue(uint time)
            {
                // Example: a join stored with m_FromTime 100 is returned for time 150, but for
                // time 50 the session's own Value[0] is returned.
                if(m_StpJoins.ContainsKey((int)Value[0]))
	            {
                    StpJoin tmp = m_StpJoins[(int)Value[0]];

                    if(tmp.m_FromTime <= time)
                    {
                        return tmp.m_StpJoin;
                    }
	            }
                return base.GetValue();
            }

            /// <summary>
            /// Returns Value[0] as int?, or null for an empty value array.
            /// </summary>
            public override int? GetValue()
            {
                return base.GetValue();
            }
        #endregion
    }
}
