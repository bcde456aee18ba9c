/*
 * Three combinable room bits, ONLY_ITEMS 0x1, UNKNOWN_DIAL_OTHERS 0x2 and ASSIST_VISIBLE 0x4.
 */
namespace TracePrintGenerated
{
    [System.Flags]
    public enum SS_E_CF_ROOM
    {
        ONLY_ITEMS = 0x1,
        UNKNOWN_DIAL_OTHERS = 0x2,
        ASSIST_VISIBLE = 0x4
    }
}
