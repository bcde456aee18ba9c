using System;
using System.Collections.Generic;

namespace Wrapper
{
    /// <summary>
    /// Settings of the routing analyzer; its filters (RoutingPref) hold id lists as text ("1, 5, 7").
    /// </summary>
    public class RoutingSettings : TraceAnalyzerControl
    {
        public enum FilterType
        {
            Id,
            Name,
        }

        public RoutingSettings(TraceAnalyzerManager Tm) : base(Tm)
        {
            Tag = "WRAPPER_TRACE_ANALYZER_ROUTING";
        }

        /// <summary>Ids of a list, null when it holds none.</summary>
        public static int[] GetIds(string Ids)
        {
            List<int> Res = new List<int>();
            foreach (string S in (Ids ?? string.Empty).Split(new char[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int Id;
                if (int.TryParse(S, out Id))
                {
                    Res.Add(Id);
                }
            }
            return Res.Count == 0 ? null : Res.ToArray();
        }

        public static bool IsInIds(string Ids, int Id)
        {
            int[] Res = GetIds(Ids);
            return Res != null && Array.IndexOf(Res, Id) >= 0;
        }
    }
}
