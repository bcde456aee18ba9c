/*
 * Numbers five message kinds from 0 to 4, with MAX at 5 bounding them.
 */
namespace TracePrintGenerated {
    public enum KER_MESS_ENUM_FS_STORAGE {
        PROCESS_OP_EVENT = 0, 
        SAFE_COMPLETE_OP_EVENT = 1, 
        MEDIUM_EVENT = 2, 
        SPECIFIC_OP_EVENT = 3, 
        TERMINATE = 4, 
        MAX = 5
    }
}
