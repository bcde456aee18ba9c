/*
 * Nine boot states from FATAL_ERROR at 0 to START at 8; MAX is 9, and a zero-initialised field
 * reads as FATAL_ERROR.
 */
namespace TracePrintGenerated
{
    public enum STELLARIS_LM3S_E_BOOT_STATE
    {
        FATAL_ERROR,
        CHECK_FACTORY_RESET,
        FACTORY_RESET,
        CHECK_UPDATE,
        UPDATE_BOOT_BLOCK,
        UPDATE_MAIN_BLOCK,
        BACKUP_FLASH,
        RESTORE_FLASH,
        START,
        MAX
    }
}
