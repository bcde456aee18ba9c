/*
 * Three error codes, ALREADY_EXISTS 0, TOO_MANY_PROFILES 1 and NOT_FOUND 2; MAX is 3.
 */
namespace TracePrintGenerated
{
    public enum SS_E_PROFILE_ERR
    {
        ALREADY_EXISTS,
        TOO_MANY_PROFILES,
        NOT_FOUND,
        MAX
    }
}
