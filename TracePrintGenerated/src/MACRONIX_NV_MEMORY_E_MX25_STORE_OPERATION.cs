/*
 * Numbers the operations from WRITE_PAGE = 0 to WRITE_SR = 3, and MAX = 4 is the count.
 */
namespace TracePrintGenerated
{
    public enum MACRONIX_NV_MEMORY_E_MX25_STORE_OPERATION : int
    {
        WRITE_PAGE,
        ERASE_BLOCK,
        ERASE_ALL,
        WRITE_SR,
        MAX
    }
}
