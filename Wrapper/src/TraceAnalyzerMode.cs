namespace Wrapper
{
    /// <summary>
    /// Analyzer modes are single bits, 1, 2 and 4; header kinds and address-time selectors follow.
    /// </summary>
    public enum TraceAnalyzerMode
    {
        OnTheFly = 0x01,
        Once = 0x02,
        FromFile = 0x04
    }

    public enum TraceHeaderType
    {
        Body,
        Time,
        RecordType,
        Address
    }

    internal enum AddressTime
    {
        Start,
        End,
        Time
    }
}
