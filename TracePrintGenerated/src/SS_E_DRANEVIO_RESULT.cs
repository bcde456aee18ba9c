/*
 * Result codes with OK at 0 and ten further codes from DB_ERROR at 1 to BUNDLE_NOT_FOUND at 10;
 * MAX is 11, so any value from 1 to 10 names one of those ten codes.
 */
namespace TracePrintGenerated
{
    public enum SS_E_DRANEVIO_RESULT
    {
        OK,
        DB_ERROR,
        LOGIN_ALREADY_EXISTS,
        TERMINAL_ALREADY_EXISTS,
        NO_PROXY_DEFINED,
        MANDATORY_IE_MISSING,
        NAME_LENGTH_INVALID,
        NUMBER_LENGTH_INVALID,
        GROUP_NOT_FOUND,
        USER_NOT_FOUND,
        BUNDLE_NOT_FOUND,
        MAX
    }
}
