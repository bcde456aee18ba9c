/*
 * Holds one placeholder kind at zero, so MAX is one.
 */
namespace TracePrintGenerated
{
  public enum KER_MESS_ENUM_SYSTEM
  {
    KER_MESS_ENUM_SYSTEM_EMPTY,

    MAX
  };
}
