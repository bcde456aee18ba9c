/*
 * Phone capability bits, one per member from 0x1 to 0x200, combined with bitwise OR; for example
 * HAS_REDIAL with HAS_MUTE gives 0x2 | 0x8 = 0xA.
 */
namespace TracePrintGenerated
{
    /// <summary>
    /// With Flags, ToString prints a combined value as a comma-separated list of member names.
    /// </summary>
    [System.Flags]
    public enum SP_E_PHONE_FLAGS
    {
        BACK_RELEASE = 0x1,
        HAS_REDIAL = 0x2,
        HAS_DND = 0x4,
        HAS_MUTE = 0x8,
        HAS_MSG = 0x10,
        HAS_CALL_LIST = 0x20,
        HAS_HANDSFREE = 0x40,
        KEY_LABELING = 0x80,
        KEY_UP_DOWN = 0x100,
        DTMF_DISABLED = 0x200
    }
}
