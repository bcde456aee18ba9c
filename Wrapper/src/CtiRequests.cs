/*
 * Request objects that serialise themselves as CTI XML messages and turn the reply into typed
 * lists for a caller-supplied callback. Each constructor passes true to the CtiRequest base,
 * stores the callback and subscribes OnAnswer to OnMessage. ToString builds the outgoing msg
 * element from the request's properties. OnAnswer collects the matching direct child elements of
 * the reply root into a list, which is empty when none match, then invokes the stored callback and
 * clears it so it runs only for the first answer.
 */
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace Wrapper
{
    public class CtiGetGlobalState : CtiRequest
    {
        #region DELEGATES

        /// <summary>
        /// Receives the result code read from the reply root and one entry per global-state
        /// element.
        /// </summary>
        public delegate void AnswerHandler(CtiResult result, List<CtiGlobalState> state);

        #endregion

        #region PRIVATE

        private AnswerHandler m_OnAnswer;

        #endregion

        #region PUBLIC

        #region PROPERTIES

        /// <summary>
        /// The list is kept by reference, so changes made to it before ToString runs appear in the
        /// request.
        /// </summary>
        public List<CtiObject> Objs { get; private set; }

        #endregion

        #endregion

        #region SPECIAL MEMBERS

        public CtiGetGlobalState(List<CtiObject> objs, AnswerHandler onAnswer) : base(true)
        {
            m_OnAnswer = onAnswer;
            Objs = objs;
            OnMessage += OnAnswer;
        }

        #endregion

        #region PRIVATE

        #region METHODS

        private void OnAnswer(CtiMessage msg)
        {
            var states = new List<CtiGlobalState>();

            // The XPath union picks direct children named either CTI_IE_GLOBAL_STATE or
            // CTI_IE_GLOBAL_STATE_EX, in document order, so both kinds share one list.
            XmlNodeList nodeList = msg.Root.SelectNodes("CTI_IE_GLOBAL_STATE | CTI_IE_GLOBAL_STATE_EX");
            foreach (XmlNode node in nodeList)
            {
                states.Add(new CtiGlobalState(node as XmlElement));
            }

            m_OnAnswer(CtiHelper.GetResult(msg.Root), states);
            // Clearing the reference releases the caller's delegate once the answer has been
            // delivered.
            m_OnAnswer = null;
        }

        #endregion

        #endregion

        #region PUBLIC OVERRIDES

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("<msg Id=\"CTI_GLOBAL_STATE_REQ\">");
            // Each object appends its own XML fragment in list order. An empty list yields a msg
            // element with no children.
            foreach (CtiObject var in Objs)
            {
                var.Append(sb);
            }
            sb.Append("</msg>");
            return sb.ToString();

        }

        #endregion
    }

    public class CtiGetMsg : CtiRequest
    {
        #region DELEGATES

        /// <summary>
        /// This answer carries only the messages, with no result code.
        /// </summary>
        public delegate void AnswerHandler(List<CtiTextMsg> textMsgs);

        #endregion

        #region PRIVATE

        private AnswerHandler m_OnAnswer;

        #endregion

        #region PUBLIC

        #region PROPERTIES

        public int User { get; private set; }
        public int FromMsg { get; private set; }
        public bool FromBegin { get; private set; }

        #endregion

        #endregion

        #region SPECIAL MEMBERS

        /// <summary>
        /// Requests messages from the beginning. FromMsg is set to -1 here, and ToString never
        /// writes it while FromBegin is true.
        /// </summary>
        public CtiGetMsg(int userId, AnswerHandler onAnswer) : base(true)
        {
            m_OnAnswer = onAnswer;
            User = userId;
            FromBegin = true;
            FromMsg = -1;
            OnMessage += OnAnswer;
        }

        /// <summary>
        /// Requests messages starting at the given message id, which is written as CTI_IE_MSG_ID.
        /// </summary>
        public CtiGetMsg(int userId, int fromMsgId, AnswerHandler onAnswer) : base(true)
        {
            m_OnAnswer = onAnswer;
            User = userId;
            FromBegin = false;
            FromMsg = fromMsgId;
            OnMessage += OnAnswer;
        }
        #endregion

        #region PRIVATE

        #region METHODS

        private void OnAnswer(CtiMessage msg)
        {
            List<CtiTextMsg> textMsgs = new List<CtiTextMsg>();

            // Only direct CTI_IE_MESSAGE children are read, and each becomes one CtiTextMsg.
            XmlNodeList nodeList = msg.Root.SelectNodes("CTI_IE_MESSAGE");
            foreach (XmlNode node in nodeList)
            {
                textMsgs.Add(new CtiTextMsg(node as XmlElement));
            }

            m_OnAnswer(textMsgs);
            m_OnAnswer = null;
        }

        #endregion
        #endregion

        #region PUBLIC OVERRIDES

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<msg Id=\"CTI_MSG_GET_REQ\"><CTI_IE_USER Id=\"");
            sb.Append(User);
            sb.Append("\"/>");
            // For example, user 5 starting from message 12 produces <msg
            // Id="CTI_MSG_GET_REQ"><CTI_IE_USER Id="5"/><CTI_IE_MSG_ID Id="12"/></msg>, while the
            // from-beginning form omits the CTI_IE_MSG_ID element.
            if (!FromBegin)
            {
                sb.Append("<CTI_IE_MSG_ID Id=\"");
                sb.Append(FromMsg);
                sb.Append("\"/>");
            }
            sb.Append("</msg>");
            return sb.ToString();
        }

        #endregion
    }

    public class CtiGetObjectState : CtiRequest
    {
        #region DELEGATES

        public delegate void AnswerHandler(CtiResult result, List<CtiCallInfo> callInfo);

        #endregion

        #region PRIVATE

        private AnswerHandler m_OnAnswer;

        #endregion

        #region PUBLIC

        #region PROPERTIES

        public CtiObject Obj { get; private set; }

        #endregion

        #endregion

        #region SPECIAL MEMBERS

        /// <summary>
        /// The type and id are wrapped in a CtiObject without checks here. That single object is
        /// the whole body of the state request.
        /// </summary>
        public CtiGetObjectState(CtiObjectType objType, int objId, AnswerHandler onAnswer) : base(true)
        {
            m_OnAnswer = onAnswer;
            Obj = new CtiObject(objType, objId);
            OnMessage += OnAnswer;
        }
        #endregion

        #region PRIVATE

        #region METHODS

        private void OnAnswer(CtiMessage msg)
        {
            var callInfo = new List<CtiCallInfo>();

            // Each direct CTI_IE_CALL_INFO child becomes one CtiCallInfo, so an object with no
            // calls produces an empty list alongside the result.
            XmlNodeList nodeList = msg.Root.SelectNodes("CTI_IE_CALL_INFO");
            foreach (XmlNode node in nodeList)
            {
                callInfo.Add(new CtiCallInfo(node as XmlElement));
            }

            m_OnAnswer(CtiHelper.GetResult(msg.Root), callInfo);
            m_OnAnswer = null;
        }

        #endregion
        #endregion

        #region PUBLIC OVERRIDES

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("<msg Id=\"CTI_GET_STATE_REQ\">");
            // The object writes its own XML between the opening and closing msg tags.
            Obj.Append(sb);
            sb.Append("</msg>");
            return sb.ToString();
        }

        #endregion
    }
}
