/*
 * Query actions ACTUAL 0, PREV 1, NEXT 2 and ALL 3; MAX is 4.
 */
namespace TracePrintGenerated
{
    public enum SS_E_VM_RECORD_QUERY_ACTION
    {
        ACTUAL,
        PREV,
        NEXT,
        ALL,
        MAX
    }
}
