/*
 * Single flag MUTED at 0x2; no member here uses bit 0x1.
 */
namespace TracePrintGenerated
{
    [System.Flags]
    public enum SS_E_CF_ROOM_ACTIVE_ITEM
    {
        MUTED = 0x2
    }
}
