namespace TracePrintGenerated
{
    /// <summary>
    /// Only OK is 0. PLAYING and BUFFERING are 1 and 2, so a test for nonzero also catches them.
    /// </summary>
    public enum MEDIA_E_RESULT : int
    {
        OK = 0,
        PLAYING,
        BUFFERING,
        UNSUPPORTED_CODING,
        UNSUPPORTED_CHANNEL_LAYOUT,
        UNSUPPORTED_SAMPLE_RATE,
        UNSUPPORTED_SAMPLE_FORMAT,
        UNSUPPORTED_PROTOCOL,
        UNSUPPORTED_FRAME_SIZE,
        UNSUPPORTED_CLOCK_SOURCE,
        UNSUPPORTED_CLOCK_MODE,
        FILE_DOES_NOT_EXIST,
        PLAYLIST_PARSE_ERROR,
        LONGTERM_STREAM_GLITCH,
        ADJUST_OVERRUN,
        TRANSPORT_FAILED,
        UNRESOLVED_URL,
        DECODER_ALLOC_ERROR,
        KEEP_ALIVE_ERROR,
        TIME_SHIFT_ERROR,
        /// <summary>
        /// HTTP results run from 20 to 24 and WAVE results from 25 to 31; MAX is 32.
        /// </summary>
        HTTP_MISSING_HEADER_FIELD, // Missing Content-Type,Content-Length,... field
        HTTP_INVALID_CONTENT_TYPE, // Unsupported media file, ex. have requested PLS playlist, but got MP3
        HTTP_PARSE_ERROR, // Invalid HTTP heder content
        HTTP_NO_OTHER_PLAYLIST, // Have requested PLS playlist under M3U playlist as I parse and there is no other PLS, and successive HTTP request failed
        HTTP_INVALID_URL,
        WAVE_DATA_ERROR,
        WAVE_HEADER_ERROR,
        WAVE_CHUNK_ERROR,
        WAVE_FMT_ERROR,
        WAVE_FMT_MISSING,
        WAVE_FMT_UNSUPPORTED,
        WAVE_DATA_MISSING,
        MAX
    }
}
