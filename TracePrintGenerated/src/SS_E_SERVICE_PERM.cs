/*
 * DEFAULT is 0 here, not -1, followed by DISABLED 1 and ENABLED 2; MAX is 3.
 */
namespace TracePrintGenerated
{
    public enum SS_E_SERVICE_PERM
    {
        DEFAULT,
        DISABLED,
        ENABLED,
        MAX
    }
}
