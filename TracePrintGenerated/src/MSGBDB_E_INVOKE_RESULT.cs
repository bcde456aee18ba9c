/*
 * OK is 0, the default value, and DB_ERR is 3, so MAX = 4 is the count.
 */
namespace TracePrintGenerated
{
    public enum MSGBDB_E_INVOKE_RESULT : int
    {
        OK = 0,
        UNKNOWN_CMD,
        NO_RIGHTS,
        DB_ERR,
        MAX
    }
}
