/*
 * Four combinable item bits, DIAL_OTHERS 0x1, DIAL 0x2, MUTED 0x4 and FORCE_DESTROY 0x8.
 */
namespace TracePrintGenerated
{
    [System.Flags]
    public enum SS_E_CF_ROOM_ITEM
    {
        DIAL_OTHERS = 0x1,
        DIAL = 0x2,
        MUTED = 0x4,
        FORCE_DESTROY = 0x8
    }
}
