namespace Wrapper
{
    /// <summary>
    /// Object type.
    /// </summary>
    public enum CtiObjectType
    {
        /// <summary>
        /// Numbering is positional from All = 0, so inserting a member shifts the value of every
        /// later one.
        /// </summary>
        All,            // All objects.
        Global,         // Global.
        Station,        // Station.
        CallId,         // Call identity.
        Port,           // Physical port.
        Msg,            // Messages.
        Profile,        // Presence profile.
        Service,		// Service.
		User,			// User
        Park,           // Parking lots
        Terminal        // Terminal
    }

    public interface ICtiTran
    {
        void Subscribe();
        void Unsubscribe();
    }

    //CallInfo
    public delegate void CtiCallInfoHandler(CtiObject obj, CtiCallInfo callInfo);

    //ServiceInfo->DTMF
    public delegate void CtiDtmfInfoHandler(CtiServiceInfo svcInfo, string dtmf);

    //MissedCall
    public delegate void CtiMissedCallHandler(int stationId);

    //ParkSlotInfo
    public delegate void CtiParkSlotInfoHandler(int slotNr, int callId);

    //GlobalInfo
    public delegate void CtiGlobalInfoHandler(System.Collections.Generic.List<CtiGlobalState> state);

    //ProfileInfo
    public delegate void CtiProfileInfoHandler(int userId, string presenceText, CtiProfileInfo profile);

    //MsgInfo
    public delegate void CtiMsgHandler(CtiMessage msg);

    //NewMsgInfo
    public delegate void CtiNewMsgHandler(int userId);
}
