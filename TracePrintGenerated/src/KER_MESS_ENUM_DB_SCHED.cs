/*
 * Lists message kinds for holidays and time changes, numbered from zero.
 */
namespace TracePrintGenerated
{
    public enum KER_MESS_ENUM_DB_SCHED
    {
        DB_HOLIDAY_BEGINS,
        DB_HOLIDAY_ENDS,
        DB_TIME_CONDITION_CHANGE,
        DB_NEGATIVE_TIME_SLIDE,
        /// <summary>
        /// Equals 4, the number of kinds above it.
        /// </summary>
        MAX
    }
}
