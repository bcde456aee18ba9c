/*
 * Package states run from OK = 0 to ALREADY_INSTALLED = 5, and MAX, at 6, is the count.
 */
namespace TracePrintGenerated
{
    public enum LANG_E_PACKAGE_STATE : int
    {
        OK = 0,
        READ_ERROR,
        CORRUPTED_INI,
        LANG_ID_MISSING,
        INVALID_LANG_ID,
        ALREADY_INSTALLED,
        MAX
    }
}
