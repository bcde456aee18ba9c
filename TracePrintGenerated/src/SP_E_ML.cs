/*
 * Four modes, NAME_TIME at 0 to LIST_NUMBERS at 3; DEFAULT is -1 and MAX is 4.
 */
namespace TracePrintGenerated
{
    public enum SP_E_ML
    {
        DEFAULT = -1,
        NAME_TIME,
        NUMBER_TIME,
        LIST_NAMES,
        LIST_NUMBERS,
        MAX
    }
}
