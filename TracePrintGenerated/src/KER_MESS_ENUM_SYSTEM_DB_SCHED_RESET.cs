/*
 * Numbers four reset message kinds from zero, so MAX is four.
 */
namespace TracePrintGenerated
{
  public enum KER_MESS_ENUM_SYSTEM_DB_SCHED_RESET
  {
    ALARM_EXPIRED,
    OWNER_SET_HANDLER,
    RESET_REQUEST,
    DO_NOW,

    MAX
  };
}
