namespace Wrapper.Trace
{
    /// <summary>
    /// DontChange is first, so it is the enum default; uninitialised settings therefore leave the
    /// choice to the implementation.
    /// </summary>
    public enum TraceNumFormat
    {
        /// <summary>
        /// implementation decided (usually hex for DB's)
        /// </summary>
        DontChange,
        /// <summary>
        /// hex always
        /// </summary>
        ForceHex,
        /// <summary>
        /// decimal always
        /// </summary>
        ForceDecimal
    }

    public enum TraceThreadNameFormat
    {
        ThreadNameOnly,
        CoreNameForNonLocal,
        CoreNameAlways,
        Numeric
    }
}
