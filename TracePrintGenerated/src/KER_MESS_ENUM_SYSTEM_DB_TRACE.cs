/*
 * Holds one trace message kind at zero, so MAX is one.
 */
namespace TracePrintGenerated
{
  public enum KER_MESS_ENUM_SYSTEM_DB_TRACE
  {
    DB_SUBSCRIBE_EVENT,

    MAX
  };
}
