using System.Xml;

namespace Wrapper
{
    /// <summary>  
    /// CTI_IE_CALL_INFO: one call.
    /// </summary>
    public class CtiCallInfo
    {
        public CtiCallInfo(XmlElement xml)
        {
            // Gives -1 when the element is missing or its Id is not an integer.
            CallId = CtiHelper.GetObjectId(xml, "CTI_IE_CALL_ID");
            XmlElement state = xml["CTI_IE_CALL_STATE"];
            // Null when the state element is missing, and empty when only its attribute is
            // missing.
            State = state == null ? null : state.GetAttribute("State");
            // Each address is null when its element is missing.
            CallingAddr = CtiCpAddress.Create(xml, "CTI_IE_CALLING_ADDRESS");
            CalledAddr = CtiCpAddress.Create(xml, "CTI_IE_CALLED_ADDRESS");
        }

        public int CallId { get; private set; }
        public string State { get; private set; }
        public CtiCpAddress CallingAddr { get; private set; }
        public CtiCpAddress CalledAddr { get; private set; }
    }
}
