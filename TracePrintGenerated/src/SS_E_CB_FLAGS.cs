/*
 * Five combinable bits from REPEAT_EC at 0x1 to AUTO_ACTIVATE at 0x10; zero means none is set.
 */
namespace TracePrintGenerated
{
    [System.Flags]
    public enum SS_E_CB_FLAGS
    {
        REPEAT_EC = 0x1,
        REPEAT_ALERT = 0x2,
        SECOND_OWNER = 0x4,
        DESTROY_AFTER_TRANSFER = 0x8,
        AUTO_ACTIVATE = 0x10
    }
}
