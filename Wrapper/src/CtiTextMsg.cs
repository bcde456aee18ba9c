/*
 * Builds a text message record from one XML element by reading its id, calling address, receive
 * time, read flags and text from named child elements. Status starts as Invalid and changes only
 * when a CTI_IE_MSG_FLAGS child is present.
 */
using System;
using System.Xml;
using Wrapper;

namespace Wrapper
{
    /// <summary>  
    /// CTI TEXT MSG
    /// Text message object
    /// </summary>
    public class CtiTextMsg
    {
        /// <summary>  
        /// Constructor.
        /// </summary>
        public CtiTextMsg(XmlElement xml)
        {
            Status = MsgStatus.Invalid;
            Id = CtiHelper.GetObjectId(xml, "CTI_IE_MSG_ID");
            CallingAddr = CtiCpAddress.Create(xml, "CTI_IE_CALLING_ADDRESS");
            Received = CtiHelper.GetTime(xml, "CTI_IE_TIME");
            XmlElement flagsXml = xml["CTI_IE_MSG_FLAGS"];
            if (flagsXml != null)
                GetFlags(flagsXml);
            // CTI_IE_TEXT
            XmlElement msgXml = xml["CTI_IE_TEXT"];
            // Text stays null when there is no CTI_IE_TEXT child.
            if (msgXml != null)
                Text = msgXml.GetAttribute("Text");
        }

        /// <summary>  
        /// Id.
        /// </summary>
        public int Id { get; private set; }
        public CtiCpAddress CallingAddr { get; private set; }

        public enum MsgStatus
        {
            Readed
            , Unreaded
            , Invalid
        };
        public MsgStatus Status { get; private set; }
        public DateTime Received { get; private set; }
        public string Text { get; private set; }

        private void GetFlags(XmlElement xml)
        {
            string busyStatus = xml.GetAttribute("Status");
            // GetAttribute returns an empty string for a missing Status, which reaches the default
            // case and leaves Status as Invalid.
            if (busyStatus != null)
            {
                switch (busyStatus)
                {
                    case "READED":
                        Status = MsgStatus.Readed;
                        break;
                    case "UNREADED":
                        Status = MsgStatus.Unreaded;
                        break;
                    default:
                        Status = MsgStatus.Invalid;
                        break;
                }
            }
        }
    }
}
