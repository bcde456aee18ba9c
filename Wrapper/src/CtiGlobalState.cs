using System.Xml;

namespace Wrapper
{
    /// <summary>  
    /// CTI_IE_GLOBAL_STATE: state of one object (&lt;CTI_IE_GLOBAL_STATE Type="STATION" Id="100" State="IDLE"/&gt;).
    /// </summary>
    public class CtiGlobalState
    {
        public CtiGlobalState(XmlElement xml)
        {
            Obj = new CtiObject(xml);
            // Empty when the State attribute is missing.
            State = xml.GetAttribute("State");
        }

        public CtiObject Obj { get; private set; }
        public string State { get; private set; }
    }
}
