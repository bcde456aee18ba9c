using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using TracePrintGenerated;

namespace Wrapper
{
    /// <summary>  
    /// CTI helper: parsing of information elements; keeps the transactions of its owner.
    /// </summary>
    public class CtiHelper
    {
        public CtiHelper()
        {
            Trans = new List<ICtiTran>();
        }

        /// <summary>  
        /// Transactions of the owner (unsubscribe them together).
        /// </summary>
        public List<ICtiTran> Trans { get; private set; }

        /// <summary>  
        /// Integer attribute; -1 if missing or invalid.
        /// </summary>
        public static int ParseInteger(string text)
        {
            int val;
            // Leading and trailing spaces and a sign are accepted, with invariant culture. " 42 "
            // gives 42, while "4.2" and "1,000" give -1. A literal "-1" cannot be told apart from
            // a failure.
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out val) ? val : -1;
        }

        /// <summary>  
        /// Id of the information element ie (&lt;ie Id="n"/&gt;); -1 if missing.
        /// </summary>
        public static int GetObjectId(XmlElement xml, string ie)
        {
            XmlElement elem = xml[ie];
            return elem == null ? -1 : ParseInteger(elem.GetAttribute("Id"));
        }

        /// <summary>  
        /// Time of the information element ie (&lt;ie Time="..."/&gt;); DateTime.MinValue if missing.
        /// </summary>
        public static DateTime GetTime(XmlElement xml, string ie)
        {
            XmlElement elem = xml[ie];
            // An empty Time counts as missing. Any other text that is not a valid xs:dateTime
            // makes XmlConvert throw FormatException.
            if (elem == null || elem.GetAttribute("Time").Length == 0) return DateTime.MinValue;
            return XmlConvert.ToDateTime(elem.GetAttribute("Time"), XmlDateTimeSerializationMode.Local);
        }

        /// <summary>  
        /// Result of a confirmation (&lt;CTI_IE_RESULT Result="OK"/&gt;, names of CTI_E_RESULT).
        /// </summary>
        public static CtiResult GetResult(XmlElement xml)
        {
            XmlElement elem = xml["CTI_IE_RESULT"];
            CTI_E_RESULT res;
            // MAX is mapped to Unknown, the same as a missing or unparsable result.
            if (elem == null || !Enum.TryParse(elem.GetAttribute("Result"), out res) || res == CTI_E_RESULT.MAX)
                return CtiResult.Unknown;
            // This cast needs CtiResult to use the same numeric values as CTI_E_RESULT.
            return (CtiResult)res;
        }
    }
}
