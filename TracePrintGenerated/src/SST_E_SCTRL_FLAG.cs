/*
 * Single flag ASSIST_VISIBLE at 0x1; a value of zero means it is clear.
 */
namespace TracePrintGenerated
{
    [System.Flags]
    public enum SST_E_SCTRL_FLAG
    {
        ASSIST_VISIBLE = 0x1
    }
}
