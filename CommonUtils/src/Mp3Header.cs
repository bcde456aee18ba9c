namespace CommonUtils
{
    // MPEG audio frame header (the 32 bits that start a frame)
    public class Mp3Header
    {
        private readonly uint m_Raw;

        public Mp3Header(uint raw)
        {
            m_Raw = raw;
        }

        // frame sync set; version, layer, bitrate and sampling rate not reserved
        public static bool Check(uint raw)
        {
            // Sync is the top 11 bits; version is bits 19-20, layer 17-18, bitrate 12-15, sampling
            // rate 10-11.
            return (raw & 0xFFE00000) == 0xFFE00000 &&
                ((raw >> 19) & 3) != 1 &&
                ((raw >> 17) & 3) != 0 &&
                ((raw >> 12) & 0xF) != 0xF &&
                ((raw >> 10) & 3) != 3;
        }
    }
}
