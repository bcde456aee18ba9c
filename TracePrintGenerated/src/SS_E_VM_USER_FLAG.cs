/*
 * Seven combinable bits from 0x1 to 0x40, every position named, including HOLE0, HOLE1 and HOLE6.
 */
namespace TracePrintGenerated
{
    [System.Flags]
    public enum SS_E_VM_USER_FLAG
    {
        HOLE0 = 0x1,
        HOLE1 = 0x2,
        GREETING_SET = 0x4,
        SEND_MESSAGE_ANYWAY = 0x8,
        LICENCE_VALID = 0x10,
        ENABLE = 0x20,
        HOLE6 = 0x40
    }
}
