namespace TracePrintGenerated
{
    /// <summary>
    /// States UNREADY 0, READY 1, ERROR 2 and OK 3; MAX is 4.
    /// </summary>
    public enum SST_E_SCTRL_STATE
    {
        UNREADY,
        READY,
        ERROR,
        OK,
        MAX
    }
}
