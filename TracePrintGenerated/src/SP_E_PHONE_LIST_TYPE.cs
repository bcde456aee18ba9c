/*
 * Two list layouts, NAME_LIST at 0 and NAME_NUMBER at 1; DEFAULT is -1 and MAX is 2.
 */
namespace TracePrintGenerated
{
    public enum SP_E_PHONE_LIST_TYPE
    {
        DEFAULT = -1,
        NAME_LIST,
        NAME_NUMBER,
        MAX
    }
}
