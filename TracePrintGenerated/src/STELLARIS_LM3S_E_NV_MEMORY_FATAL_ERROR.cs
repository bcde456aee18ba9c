/*
 * Six fatal error kinds from OPEN at 0 to INVALID_MAIN_BLOCK at 5; MAX is 6.
 */
namespace TracePrintGenerated
{
    public enum STELLARIS_LM3S_E_NV_MEMORY_FATAL_ERROR
    {
        OPEN,
        MOUNT,
        READ,
        ERASE,
        INVALID_BOOT_BLOCK,
        INVALID_MAIN_BLOCK,
        MAX
    }
}
