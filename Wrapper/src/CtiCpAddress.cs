using System.Xml;

namespace Wrapper
{
    /// <summary>  
    /// Party address of a call or message (&lt;ie Number="..." Name="..."/&gt;).
    /// </summary>
    public class CtiCpAddress
    {
        public string Number { get; private set; }
        public string Name { get; private set; }

        /// <summary>  
        /// The address in the information element ie; null if missing.
        /// </summary>
        public static CtiCpAddress Create(XmlElement xml, string ie)
        {
            // The indexer returns the first child element with this name, or null.
            XmlElement elem = xml[ie];
            if (elem == null) return null;
            CtiCpAddress addr = new CtiCpAddress();
            // Missing attributes give empty strings, not null.
            addr.Number = elem.GetAttribute("Number");
            addr.Name = elem.GetAttribute("Name");
            return addr;
        }
    }
}
