/*
 * Result codes run from OK = 0 to CANNOT_REMOVE_DIR = 13, with no gaps.
 */
namespace TracePrintGenerated
{
    public enum LANG_E_RESULT : int
    {
        /// <summary>
        /// OK is the only zero value, so a default-initialized result reads as OK, and MAX is 14.
        /// </summary>
        OK = 0,
        MANDATORY_IE_MISSING,
        STORAGE_NOT_READY,
        INVALID_STORAGE,
        DELETE_TMP_FAILED,
        MAKE_TMP_FAILED,
        RENAME_TMP_FAILED,
        UNZIP_FAILED,
        INTERNAL_ERROR,
        INVALID_PCKG_FORMAT,
        LANGUAGE_ALREADY_INSTALLED,
        DIR_ALREADY_EXISTS,
        INVALID_PCKG_ID,
        CANNOT_REMOVE_DIR,
        MAX
    }
}
