/*
 * A single message value at zero, with MAX set one past it.
 */
namespace TracePrintGenerated {
    public enum KER_MESS_ENUM_FS_DB_REMOTE {
        KER_MESS_ENUM_FS_DB_REMOTE_EMPTY = 0, 
        MAX = 1
    }
}
