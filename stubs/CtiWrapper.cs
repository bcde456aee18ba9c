// Stand-in for the native CTI XML transport and the device's CTI service: requests are answered from the
// stand-in device's state in device.xml (stations, calls, users' text messages); hooks receive indications
// of the changes the requests make. Answers arrive through WrapperExternal.Process().
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using TracePrintGenerated;

namespace Wrapper
{
    public static class CtiWrapper
    {
        public static Dictionary<uint, CtiTran> Trans = new Dictionary<uint, CtiTran>();

        /// <summary>Hooks the device holds for the open connection: tid → hooked object.</summary>
        internal static Dictionary<uint, XmlElement> m_Hooks = new Dictionary<uint, XmlElement>();

        private static XmlElement Cti { get { return WrapperExternal.m_Device["Cti"]; } }

        public static void Init()
        {
            Trans.Clear();
        }

        /// <summary>
        /// Sends a request to the device; only an online connection carries it.
        /// </summary>
        public static void Send(string xml, uint tid)
        {
            if (!WrapperExternal.m_Online) return;
            WrapperExternal.m_BytesRead += xml.Length;
            XmlElement req = new CtiMessage(xml).Root;
            string name = req.GetAttribute("Id");
            string conf = name.Replace("_REQ", "_CONF");
            XmlElement obj = req["CTI_IE_OBJECT"];
            switch (name)
            {
                case "CTI_CREATE_HOOK_REQ":
                    m_Hooks[tid] = obj;
                    Answer(tid, conf, CTI_E_RESULT.OK, "");
                    break;
                case "CTI_DESTROY_HOOK_REQ":
                    m_Hooks.Remove(tid);
                    Answer(tid, conf, CTI_E_RESULT.OK, "");
                    break;
                case "CTI_GET_STATE_REQ":
                    if (Station(obj) == null)
                        Answer(tid, conf, CTI_E_RESULT.INVALID_OBJECT, "");
                    else
                        Answer(tid, conf, CTI_E_RESULT.OK, string.Concat(Calls(obj.GetAttribute("Id")).Select(CallInfo)));
                    break;
                case "CTI_GLOBAL_STATE_REQ":
                    List<XmlElement> objs = req.SelectNodes("CTI_IE_OBJECT").Cast<XmlElement>().ToList();
                    if (objs.Any(o => Station(o) == null))
                        Answer(tid, conf, CTI_E_RESULT.INVALID_OBJECT, "");
                    else
                        Answer(tid, conf, CTI_E_RESULT.OK, string.Concat(objs.Select(o => string.Format("<CTI_IE_GLOBAL_STATE Type=\"STATION\" Id=\"{0}\" State=\"{1}\"/>",
                            o.GetAttribute("Id"), Calls(o.GetAttribute("Id")).Any() ? "BUSY" : "IDLE"))));
                    break;
                case "CTI_MSG_GET_REQ":
                    int from = CtiHelper.GetObjectId(req, "CTI_IE_MSG_ID");
                    Answer(tid, conf, CTI_E_RESULT.OK, string.Concat(Messages(CtiHelper.GetObjectId(req, "CTI_IE_USER"))
                        .Where(m => int.Parse(m.GetAttribute("Id")) > from).Select(TextMsg)));
                    break;
                case "CTI_MSG_SEND_REQ":
                    SendMsg(tid, conf, req);
                    break;
                case "CTI_REBOOT_REQ":
                    WrapperExternal.Close();
                    break;
                default:
                    Answer(tid, conf, CTI_E_RESULT.REJECTED, "");
                    break;
            }
        }

        private static XmlElement Station(XmlElement obj)
        {
            if (obj == null || obj.GetAttribute("Type") != "STATION") return null;
            return (XmlElement)Cti.SelectSingleNode("Station[@Id='" + obj.GetAttribute("Id") + "']");
        }

        private static IEnumerable<XmlElement> Calls(string station)
        {
            return Cti.SelectNodes("Call").Cast<XmlElement>().Where(c => c.GetAttribute("Calling") == station || c.GetAttribute("Called") == station);
        }

        private static IEnumerable<XmlElement> Messages(int user)
        {
            return Cti.SelectNodes("Message").Cast<XmlElement>().Where(m => m.GetAttribute("User") == user.ToString());
        }

        private static string CallInfo(XmlElement call)
        {
            return string.Format("<CTI_IE_CALL_INFO><CTI_IE_CALL_ID Id=\"{0}\"/><CTI_IE_CALL_STATE State=\"{1}\"/><CTI_IE_CALLING_ADDRESS Number=\"{2}\"/><CTI_IE_CALLED_ADDRESS Number=\"{3}\"/></CTI_IE_CALL_INFO>",
                call.GetAttribute("Id"), call.GetAttribute("State"), call.GetAttribute("Calling"), call.GetAttribute("Called"));
        }

        private static string TextMsg(XmlElement msg)
        {
            return string.Format("<CTI_IE_MESSAGE><CTI_IE_MSG_ID Id=\"{0}\"/><CTI_IE_CALLING_ADDRESS Number=\"{1}\"/><CTI_IE_TIME Time=\"{2}\"/><CTI_IE_MSG_FLAGS Status=\"{3}\"/><CTI_IE_TEXT Text=\"{4}\"/></CTI_IE_MESSAGE>",
                msg.GetAttribute("Id"), msg.GetAttribute("From"), msg.GetAttribute("Time"), msg.GetAttribute("Status"), System.Security.SecurityElement.Escape(msg.GetAttribute("Text")));
        }

        /// <summary>
        /// Stores a text message for a user of the device and indicates it to the hooks on that user's messages.
        /// </summary>
        private static void SendMsg(uint tid, string conf, XmlElement req)
        {
            int user = CtiHelper.GetObjectId(req, "CTI_IE_USER");
            if (user < 0 || req["CTI_IE_TEXT"] == null)
            {
                Answer(tid, conf, CTI_E_RESULT.MANDATORY_IE_MISSING, "");
                return;
            }
            XmlElement msg = Cti.OwnerDocument.CreateElement("Message");
            int id = Cti.SelectNodes("Message").Cast<XmlElement>().Select(m => int.Parse(m.GetAttribute("Id"))).DefaultIfEmpty(0).Max() + 1;
            msg.SetAttribute("Id", id.ToString());
            msg.SetAttribute("User", user.ToString());
            msg.SetAttribute("From", req["CTI_IE_CALLING_ADDRESS"] == null ? "" : req["CTI_IE_CALLING_ADDRESS"].GetAttribute("Number"));
            msg.SetAttribute("Time", XmlConvert.ToString(System.DateTime.Now, XmlDateTimeSerializationMode.Local));
            msg.SetAttribute("Status", "UNREADED");
            msg.SetAttribute("Text", req["CTI_IE_TEXT"].GetAttribute("Text"));
            Cti.AppendChild(msg);
            Answer(tid, conf, CTI_E_RESULT.OK, "<CTI_IE_MSG_ID Id=\"" + id + "\"/>");
            foreach (KeyValuePair<uint, XmlElement> hook in m_Hooks)
                if (hook.Value.GetAttribute("Type") == "ALL" || (hook.Value.GetAttribute("Type") == "MSG" && hook.Value.GetAttribute("Id") == user.ToString()))
                    Deliver(hook.Key, "<msg Id=\"CTI_MSG_NEW_IND\"><CTI_IE_USER Id=\"" + user + "\"/></msg>");
        }

        private static void Answer(uint tid, string name, CTI_E_RESULT result, string ies)
        {
            Deliver(tid, "<msg Id=\"" + name + "\"><CTI_IE_RESULT Result=\"" + result + "\"/>" + ies + "</msg>");
        }

        /// <summary>
        /// Queues a message of the device to the transaction tid.
        /// </summary>
        private static void Deliver(uint tid, string xml)
        {
            WrapperExternal.Post(() =>
            {
                WrapperExternal.m_BytesRead += xml.Length;
                CtiTran tran;
                if (Trans.TryGetValue(tid, out tran)) tran.MessageRcvd(new CtiMessage(xml));
            });
        }
    }
}
