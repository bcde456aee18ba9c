/*
 * UNKNOWN 0, USER 1 and ROOM 2; MAX is 3, their count.
 */
namespace TracePrintGenerated
{
    public enum SS_E_CF_ACTIVE_TYPE
    {
        UNKNOWN,
        USER,
        ROOM,
        MAX
    }
}
