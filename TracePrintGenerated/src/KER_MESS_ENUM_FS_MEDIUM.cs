/*
 * Numbers nine message kinds from 0 to 8, and MAX, at 9, equals their count.
 */
namespace TracePrintGenerated {
    public enum KER_MESS_ENUM_FS_MEDIUM {
        MOUNT = 0, 
        UNMOUNT = 1, 
        FORMAT_ACQUIRED = 2, 
        FORMAT_QUERY = 3, 
        READ_PAGE = 4, 
        WRITE_PAGE = 5, 
        ERASE_BLOCK = 6, 
        CHECK_BLOCK = 7, 
        INVALIDATE_BLOCK = 8, 
        MAX = 9
    }
}
