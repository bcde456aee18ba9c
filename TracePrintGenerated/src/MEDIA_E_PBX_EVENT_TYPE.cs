namespace TracePrintGenerated
{
    /// <summary>
    /// TELEPHONY_EVENT is 0, the default. TONE is 1 and MAX 2.
    /// </summary>
    public enum MEDIA_E_PBX_EVENT_TYPE : int
    {
        TELEPHONY_EVENT, // DTMF, Dialing impulses, Flash hook
        TONE, // Tone or frequency detection
        MAX
    }
}
