/*
 * Keeps one shared server-side hook per CTI object, identified by object type and id, and turns
 * the indications it receives into typed .NET events. CtiHook adds itself to a static table when
 * constructed. It sends a create-hook request when its transaction is first subscribed. When the
 * last subscription ends, it sends a destroy-hook request and drops itself from the table. Each
 * subclass adds an OnMessage handler that switches on the message name and parses the XML root
 * into event arguments. Each proxy class wraps one of these hooks through CtiHookProxy, so several
 * callers can share a hook and each re-expose its events.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Wrapper
{
    /// <summary>  
    /// CTI HOOK
    /// </summary>
    public class CtiHook : CtiTran
    {
        /// <summary>  
        /// Cache.
        /// </summary>
        private static Dictionary<CtiObject, CtiHook> m_Hooks;
        /// <summary>  
        /// Lookup.
        /// </summary>
        public static CtiHook Lookup(CtiObjectType objType, int objId)
        {
            // Keys are compared by reference because CtiObject does not override equality, so the
            // lookup scans every entry and matches on Type and Id. For example,
            // Lookup(CtiObjectType.All, -1) finds the hook built by CtiHookAll(). It returns null
            // when nothing matches, which makes CtiHookProxy build a new hook.
            foreach (KeyValuePair<CtiObject, CtiHook> pair in m_Hooks)
            {
                if (pair.Key.Type == objType && pair.Key.Id == objId)
                    return pair.Value;
            }
            return null;
        }
        static CtiHook()
        {
            m_Hooks = new Dictionary<CtiObject, CtiHook>();
        }

        /// <summary>  
        /// Constructor.
        /// </summary>
        public CtiHook(CtiObjectType objType, int objId)
        {
            // Obj must be set before Cache runs, since Cache uses it as the key. The base CtiTran
            // constructor has already allocated a non-zero Id, which tags the requests sent below.
            Obj = new CtiObject(objType, objId);
            // These run only at the edges of the CtiTran subscription count. The first Subscribe
            // sends the create request, and the Unsubscribe that brings the count to zero sends
            // the destroy request. Subscribe only gets that far if OnMessage already has a
            // handler, which each subclass adds in its own constructor after this one returns.
            OnSubscribe += new SubscriptionHandler(OnSubscribeObject);
            OnUnsubscribe += new SubscriptionHandler(OnUnsubscribeObject);

            // Caching here makes the hook findable through Lookup as soon as it exists, before
            // anyone subscribes.
            Cache();
        }

        /// <summary>  
        /// Destructor.
        /// </summary>
        ~CtiHook()
        {
            // Dictionary.Remove returns false without error if OnUnsubscribeObject has already
            // removed this entry.
            Decache();
        }

        /// <summary>  
        /// Obj.
        /// </summary>
        public CtiObject Obj { get; private set; }

        /// <summary>  
        /// Cache a new cti object.
        /// </summary>
        private void Cache()
        {
            // Indexer assignment overwrites rather than throwing, so caching the same Obj twice is
            // harmless.
            m_Hooks[Obj] = this;
        }
        /// <summary>  
        /// Remove a cti object.
        /// </summary>
        private void Decache()
        {
            m_Hooks.Remove(Obj);
        }

        private void OnSubscribeObject()
        {
            // Wraps the object element in a create request and sends it under this hook's
            // transaction Id, the key CtiTran.Subscribe has just registered in CtiWrapper.Trans.
            // For CtiHookAll the text is <msg Id="CTI_CREATE_HOOK_REQ"><CTI_IE_OBJECT Type="ALL"
            // Id="-1"/></msg>.
            StringBuilder xml = new StringBuilder();
            xml.Append("<msg Id=\"CTI_CREATE_HOOK_REQ\">");
            Obj.Append(xml);
            xml.Append("</msg>");

            CtiWrapper.Send(xml.ToString(), Id);
        }

        private void OnUnsubscribeObject()
        {
            // Mirrors the create request with CTI_DESTROY_HOOK_REQ. By this point
            // CtiTran.Unsubscribe has set the count to -1 and removed the Id from
            // CtiWrapper.Trans.
            StringBuilder xml = new StringBuilder();
            xml.Append("<msg Id=\"CTI_DESTROY_HOOK_REQ\">");
            Obj.Append(xml);
            xml.Append("</msg>");

            CtiWrapper.Send(xml.ToString(), Id);

            // A hook whose count is -1 throws on any later Subscribe, so it is dropped from the
            // table. The next proxy for the same type and id then gets null from Lookup and builds
            // a fresh hook.
            Decache();
        }
    }

    /// <summary>  
    /// CTI HOOK ALL
    /// </summary>
    public class CtiHookAll : CtiHook
    {
        /// <summary>  
        /// Constructor.
        /// </summary>
        public CtiHookAll()
            : base(CtiObjectType.All, -1)
        {
            // Without an OnMessage handler, CtiTran.Subscribe would skip both registration and the
            // create request, so each hook subclass here adds one in its constructors.
            OnMessage += new CtiMsgHandler(OnEvent);
        }
        /// <summary>  
        /// Constructor.
        /// </summary>
        public CtiHookAll(CtiObjectType objType, int objId)
            : base(objType, objId)
        {
            // CtiHookProxy calls this (CtiObjectType, int) signature through reflection when no
            // cached hook exists.
            OnMessage += new CtiMsgHandler(OnEvent);
        }

        /// <summary>  
        /// Event: CtiCallInfoHandler()
        /// </summary>
        public event CtiCallInfoHandler OnCallInfo;
        /// <summary>  
        /// Event: CtiNewMsgHandler()
        /// </summary>
        public event CtiNewMsgHandler OnNewMsg;

        /// <summary>  
        /// Method to HandleMessage().
        /// </summary>
        void OnEvent(CtiMessage msg)
        {
            // Each indication is parsed only when its event has a subscriber; message names not
            // listed are ignored.
            switch (msg.Name)
            {
                case "CTI_CALL_INFO_IND":
                    if (OnCallInfo != null)
                    {
                        CallInfoInd(msg.Root);
                    }
                    break;
                case "CTI_MSG_NEW_IND":
                    if (OnNewMsg != null)
                    {
                        NewMsgInd(msg.Root);
                    }
                    break;
                default:
                    break;
            }
        }

        // need for the CtiCallInfo Object
        void CallInfoInd(System.Xml.XmlElement xml)
        {
            // The sender passed on is the hook's own Obj, not an object parsed from the message.
            OnCallInfo(Obj, new CtiCallInfo(xml));
        }

        void NewMsgInd(System.Xml.XmlElement xml)
        {
            // An indication without a CTI_IE_USER child is dropped silently. Otherwise the Id
            // attribute of that element becomes the event argument.
            System.Xml.XmlElement elem = xml["CTI_IE_USER"];
            if (elem == null)
                return;
            OnNewMsg(CtiHelper.ParseInteger(elem.GetAttribute("Id")));
        }
    }

    /// <summary>  
    /// CTI HOOK ALL PROXY
    /// </summary>
    public class CtiHookAllProxy : CtiHookProxy<CtiHookAll>
    {
        /// <summary>  
        /// Constructor.
        /// </summary>
        public CtiHookAllProxy()
            : base(CtiObjectType.All, -1, null)
        {
        }
        /// <summary>  
        /// Constructor.
        /// </summary>
        public CtiHookAllProxy(CtiHelper helper)
            : base(CtiObjectType.All, -1, helper)
        {
        }

        /// <summary>  
        /// Event: CtiCallInfoHandler()
        /// </summary>
        public event CtiCallInfoHandler OnCallInfo;

        /// <summary>
        /// CtiHookProxy.Subscribe calls this before the shared hook's Subscribe, and Detach runs
        /// after its Unsubscribe.
        /// </summary>
        protected override void Attach(CtiHookAll hook)
        {
            hook.OnCallInfo += DispatchCallInfo;
            hook.OnNewMsg += DispatchNewMsg;
        }
        protected override void Detach(CtiHookAll hook)
        {
            hook.OnCallInfo -= DispatchCallInfo;
            hook.OnNewMsg -= DispatchNewMsg;
        }

        /// <summary>
        /// Because the proxy's forwarder keeps the hook's event non-null, the hook parses every
        /// call info message even when this proxy's own OnCallInfo has no subscriber.
        /// </summary>
        void DispatchCallInfo(CtiObject obj, CtiCallInfo callInfo)
        {
            if (OnCallInfo != null)
                OnCallInfo(obj, callInfo);
        }

        /// <summary>  
        /// Event: CtiNewMsgHandler()
        /// </summary>
        public event CtiNewMsgHandler OnNewMsg;
        void DispatchNewMsg(int stationId)
        {
            if (OnNewMsg != null)
                OnNewMsg(stationId);
        }
    }

    /// <summary>  
    /// CTI HOOK GLOBAL
    /// </summary>
    public class CtiHookGlobal : CtiHook
    {
        /// <summary>  
        /// Constructor.
        /// </summary>
        public CtiHookGlobal()
            : base(CtiObjectType.Global, -1)
        {
            OnMessage += new CtiMsgHandler(OnEvent);
        }
        /// <summary>  
        /// Constructor.
        /// </summary>
        public CtiHookGlobal(CtiObjectType objType, int objId)
            : base(objType, objId)
        {
            OnMessage += new CtiMsgHandler(OnEvent);
        }
        void OnEvent(CtiMessage msg)
        {
            // Only CTI_GLOBAL_INFO_IND is handled; any other name is ignored.
            switch (msg.Name)
            {
                case "CTI_GLOBAL_INFO_IND":
                    if (OnGlobalInfo != null)
                    {
                        GlobalInfoInd(msg.Root);
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>  
        /// Event: CtiGlobalInfoHandler()
        /// Indication of Connection status
        /// </summary>
        public event CtiGlobalInfoHandler OnGlobalInfo;

        // need for the List of ctiglobalstate object
        void GlobalInfoInd(System.Xml.XmlElement xml)
        {
            // The XPath union selects the direct children named CTI_IE_GLOBAL_STATE or
            // CTI_IE_GLOBAL_STATE_EX in document order and wraps each in a CtiGlobalState. With no
            // such children, the event still fires with an empty list.
            List<CtiGlobalState> state = new List<CtiGlobalState>();
            System.Xml.XmlNodeList nodeList = xml.SelectNodes("CTI_IE_GLOBAL_STATE | CTI_IE_GLOBAL_STATE_EX");
            foreach (System.Xml.XmlNode node in nodeList)
            {
                state.Add(new CtiGlobalState(node as System.Xml.XmlElement));
            }
            OnGlobalInfo(state);
        }
    }

    /// <summary>  
    /// CTI HOOK GLOBAL PROXY
    /// </summary>
    public class CtiHookGlobalProxy : CtiHookProxy<CtiHookGlobal>
    {
        /// <summary>  
        /// Constructor.
        /// </summary>
        public CtiHookGlobalProxy()
            : base(CtiObjectType.Global, -1, null)
        {
        }
        /// <summary>  
        /// Constructor.
        /// </summary>
        public CtiHookGlobalProxy(CtiHelper helper)
            : base(CtiObjectType.Global, -1, helper)
        {
        }

        /// <summary>  
        /// Event: CtiGlobalInfoHandler()
        /// Indication of Connection status
        /// </summary>
        public event CtiGlobalInfoHandler OnGlobalInfo;

        /// <summary>
        /// Each proxy adds its own forwarder, so with two proxies on the shared global hook, one
        /// indication raises OnGlobalInfo on both.
        /// </summary>
        protected override void Attach(CtiHookGlobal hook)
        {
            hook.OnGlobalInfo += DispatchGlobalInfo;
        }
        protected override void Detach(CtiHookGlobal hook)
        {
            hook.OnGlobalInfo -= DispatchGlobalInfo;
        }

        void DispatchGlobalInfo(List<CtiGlobalState> state)
        {
            if (OnGlobalInfo != null)
                OnGlobalInfo(state);
        }
    }

    /// <summary>  
    /// CTI HOOK MSG
    /// </summary>
    public class CtiHookMsg : CtiHook
    {
        /// <summary>
        /// The user id becomes the Id of a Msg-type object, so each distinct user id gets its own
        /// hook and its own create request.
        /// </summary>
        public CtiHookMsg(int userId)
            : base(CtiObjectType.Msg, userId)
        {
            OnMessage += new CtiMsgHandler(OnEvent);
        }
        public CtiHookMsg(CtiObjectType objType, int objId)
            : base(objType, objId)
        {
            OnMessage += new CtiMsgHandler(OnEvent);
        }
        /// <summary>
        /// Only CTI_MSG_NEW_IND is handled, and only while OnNewMsg has a subscriber.
        /// </summary>
        void OnEvent(CtiMessage msg)
        {
            switch (msg.Name)
            {
                case "CTI_MSG_NEW_IND":
                    if (OnNewMsg != null)
                    {
                        NewMsgInd(msg.Root);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>  
        /// Event: OnNewMsg()
        /// </summary>
        public event CtiNewMsgHandler OnNewMsg;

        /// <summary>  
        /// Method.
        /// </summary>
        void NewMsgInd(System.Xml.XmlElement xml)
        {
            System.Xml.XmlElement elem = xml["CTI_IE_USER"];
            if (elem == null)
                return;
            // Parses the same way as CtiHookAll.NewMsgInd: a missing CTI_IE_USER drops the
            // indication.
            OnNewMsg(CtiHelper.ParseInteger(elem.GetAttribute("Id")));
        }
    }

    /// <summary>  
    /// CTI HOOK MSG PROXY
    /// </summary>
    public class CtiHookMsgProxy : CtiHookProxy<CtiHookMsg>
    {
        /// <summary>  
        /// Constructor.
        /// </summary>
        public CtiHookMsgProxy(int userId)
            : base(CtiObjectType.Msg, userId, null)
        {
        }
        /// <summary>  
        /// Constructor.
        /// </summary>
        public CtiHookMsgProxy(int userId, CtiHelper helper)
            : base(CtiObjectType.Msg, userId, helper)
        {
        }

        /// <summary>  
        /// Event: OnNewMsg()
        /// </summary>
        public event CtiNewMsgHandler OnNewMsg;

        /// <summary>
        /// The userId given to the constructor selects the shared hook, so two proxies with the
        /// same userId forward from one hook.
        /// </summary>
        protected override void Attach(CtiHookMsg hook)
        {
            hook.OnNewMsg += DispatchNewMsg;
        }
        protected override void Detach(CtiHookMsg hook)
        {
            hook.OnNewMsg -= DispatchNewMsg;
        }

        /// <summary>  
        /// Method.
        /// </summary>
        void DispatchNewMsg(int userId)
        {
            if (OnNewMsg != null)
                OnNewMsg(userId);
        }
    }
}
