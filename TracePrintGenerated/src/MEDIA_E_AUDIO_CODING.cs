namespace TracePrintGenerated
{
    /// <summary>
    /// PCM is 0 and G711_ULAW 1, unlike MEDIA_E_RTP_CODEC where PCMU is 0; MAX is 16.
    /// </summary>
    public enum MEDIA_E_AUDIO_CODING : int
    {
        PCM, // Pulse Code Modulation
        G711_ULAW,
        G711_ALAW,
        G722,
        G723,
        G726,
        G728,
        G729,
        GSM, // European GSM audio codec
        MP2, // MPEG 2 
        MP3, // MPEG 3 
        AAC, // Advanced Audio Coding (from MPEG 2/4)
        OPUS, 
        VORBIS,
        FLAC,
        WMA,
        MAX
    }
}
