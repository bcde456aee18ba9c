/*
 * Flash states IDLE 0, ERASE 1 and WRITE 2; MAX is 3, their count.
 */
namespace TracePrintGenerated
{
    public enum STELLARIS_LM3S_E_FLASH_STATE
    {
        IDLE,
        ERASE,
        WRITE,
        MAX
    }
}
