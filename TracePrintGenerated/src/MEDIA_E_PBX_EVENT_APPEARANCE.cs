namespace TracePrintGenerated
{
    /// <summary>
    /// BEGIN is 0, END 1 and CONTINUED 2; MAX is 3.
    /// </summary>
    public enum MEDIA_E_PBX_EVENT_APPEARANCE : int
    {
        BEGIN, // New event from DTMF or frequency detector
        END, // End of event from DTMF or frequency detector
        CONTINUED, // Continuation of the same event from DTMF or frequency detector
        MAX
    }
}
