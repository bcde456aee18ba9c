/*
 * Numbers five time message kinds from zero, so MAX is five.
 */
namespace TracePrintGenerated
{
  public enum KER_MESS_ENUM_SYSTEM_DB_TIME
  {
    GET_TZ_LIST_REQ,  
    GET_TZ_LIST_CONF, 
    GET_CURRENT_REQ,
    GET_CURRENT_CONF,
    SET_CURRENT_REQ,

    MAX
  };
}
