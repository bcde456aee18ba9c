/*
 * Four hook classes turn incoming CTI messages into typed .NET events. Each constructor subscribes
 * the private OnEvent handler to the base class's OnMessage. OnEvent switches on the message name
 * and ignores any name it does not know. A matching message is parsed only when its public event
 * has at least one subscriber; the parser then reads optional child elements of the message root
 * and raises the event with the values it finds.
 */
using System;
using System.Xml;


namespace Wrapper
{
    public class CtiHookObject : CtiHook
    {
        #region EVENTS

        /// <summary>
        /// Raised with the base-class Obj and a CtiCallInfo built from the whole message root.
        /// </summary>
        public event CtiCallInfoHandler OnCallInfo;
        /// <summary>
        /// Raised with the station id taken from a CTI_AOC_MISSED_IND message.
        /// </summary>
        public event CtiMissedCallHandler OnMissedCall;

        #endregion

        #region Private Methods

        /// <summary>
        /// The subscriber check comes before parsing, so messages that no one listens for cost no
        /// XML work.
        /// </summary>
        private void OnEvent(CtiMessage msg)
        {
            switch (msg.Name)
            {
                case "CTI_CALL_INFO_IND":
                    if (OnCallInfo != null) CallInfoInd(msg.Root);
                    break;

                case "CTI_AOC_MISSED_IND":
                    if (OnMissedCall != null) MissedCallInd(msg.Root);
                    break;
            }
        }

        private void CallInfoInd(XmlElement xml)
        {
            OnCallInfo(Obj, new CtiCallInfo(
                               xml));
        }

        private void MissedCallInd(XmlElement xml)
        {
            // A missed-call message without a CTI_IE_STATION element is dropped without raising
            // the event.
            var elem = xml["CTI_IE_STATION"];
            if (elem == null)
            {
                return;
            }

            // The Id attribute string is converted by CtiHelper.ParseInteger, so its handling of
            // empty or non-numeric text decides the value handlers receive.
            OnMissedCall(CtiHelper.ParseInteger(elem.GetAttribute("Id")));
        }

        #endregion

        #region PUBLIC

        #region SPECIAL MEMBERS

        /// <summary>
        /// Only Station, CallId and Port objects are accepted. Any other type throws
        /// ArgumentException, which happens after the base constructor has already run, and no
        /// handler is attached.
        /// </summary>
        public CtiHookObject(CtiObjectType objType, int objId) : base(objType, objId)
        {
            switch (objType)
            {
                case CtiObjectType.Station:
                case CtiObjectType.CallId:
                case CtiObjectType.Port:
                    OnMessage += OnEvent;
                    break;

                default:
                    throw new ArgumentException();
            }
        }

        #endregion

        #endregion
    }

    public class CtiHookPark : CtiHook
    {
        #region EVENTS

        public event CtiParkSlotInfoHandler OnSlotInfo;

        #endregion

        #region PRIVATE

        #region METHODS

        private void OnEvent(CtiMessage msg)
        {
            switch (msg.Name)
            {
                case "CTI_PARK_IND":
                    if (OnSlotInfo != null) SlotInfoInd(msg.Root);
                    break;
            }
        }

        private void SlotInfoInd(XmlElement xml)
        {
            // A slot id of -1 is treated as a missing slot, and the indication is skipped.
            int slotId = CtiHelper.GetObjectId(xml, "CTI_IE_PARK_SLOT");
            if (slotId == -1)
            {
                return;
            }
            // The call id is passed through unchecked, so handlers may receive whatever
            // GetObjectId returns for an absent call element.
            OnSlotInfo(slotId, CtiHelper.GetObjectId(xml, "CTI_IE_CALL_ID"));
        }

        #endregion

        #endregion

        #region PUBLIC

        #region SPECIAL MEMBERS

        /// <summary>
        /// The parameterless form hooks the Park object type with id -1.
        /// </summary>
        public CtiHookPark() : base(CtiObjectType.Park, -1)
        {
            OnMessage += OnEvent;
        }


        public CtiHookPark(CtiObjectType objType, int objId) : base(objType, objId)
        {
            OnMessage += OnEvent;
        }

        #endregion

        #endregion
    }

    public class CtiHookProfile : CtiHook
    {
        #region PUBLIC

        public event CtiProfileInfoHandler OnProfileInfo;

        #endregion

        #region PRIVATE

        #region METHODS

        private void OnEvent(CtiMessage msg)
        {
            switch (msg.Name)
            {
                case "CTI_PROFILE_INFO_IND":
                    if (OnProfileInfo != null) ProfileInfoInd(msg.Root);
                    break;
            }
        }

        private void ProfileInfoInd(XmlElement xml)
        {
            // An indication without a usable user id (-1) is skipped. The presence text and the
            // profile are both optional and reach the handler as null when absent.
            int userId = CtiHelper.GetObjectId(xml, "CTI_IE_USER");
            if (userId == -1)
            {
                return;
            }

            XmlElement text = xml["CTI_IE_PRESENCE_TEXT"];
            XmlElement profile = xml["CTI_IE_PROFILE"];

            OnProfileInfo(userId, (text != null) ? text.GetAttribute("Text") : null,
                          (profile != null) ? new CtiProfileInfo(profile) : null);
        }

        #endregion

        #endregion

        #region SPECIAL MEMBERS

        public CtiHookProfile() : base(CtiObjectType.Profile, -1)
        {
            OnMessage += OnEvent;
        }


        public CtiHookProfile(CtiObjectType objType, int objId) : base(objType, objId)
        {
            OnMessage += OnEvent;
        }

        #endregion
    }

    public class CtiHookService : CtiHook
    {
        #region EVENTS

        public event CtiDtmfInfoHandler OnDtmf;

        #endregion

        #region Private Methods

        private void OnEvent(CtiMessage msg)
        {
            switch (msg.Name)
            {
                case "CTI_SERVICE_DTMF_IND":
                    if (OnDtmf != null) DtmfInd(msg.Root);
                    break;
            }
        }

        private void DtmfInd(XmlElement xml)
        {
            // Service and parameters are both optional. A missing element becomes a null argument,
            // and the DTMF digits are read from the Dtmf attribute of CTI_IE_SERVICE_PAR.
            var service = xml["CTI_IE_SERVICE"];
            var parameters = xml["CTI_IE_SERVICE_PAR"];
            OnDtmf(((service != null) ? new CtiServiceInfo(service) : null), (parameters != null) ? parameters.GetAttribute("Dtmf") : null);
        }

        #endregion

        #region PUBLIC

        #region SPECIAL MEMBERS

        public CtiHookService() : base(CtiObjectType.Service, -1)
        {
            OnMessage += OnEvent;
        }


        public CtiHookService(CtiObjectType objType, int objId) : base(objType, objId)
        {
            OnMessage += OnEvent;
        }

        #endregion

        #endregion
    }
}
