/*
 * Numbers fourteen WEB_USER message kinds from zero in declared order, so MAX is fourteen.
 */
namespace TracePrintGenerated
{
  /// <summary>
  /// enumeration of all messages from WEB_USER
  /// </summary>
  public enum KER_MESS_ENUM_WEB_USER
  {
    INIT_DB_REQ,
    
    AUTHORIZE_REQ,
    AUTHORIZE_CONF,

    DELETE_AUTH_REQ,

    REGISTER_BO_REQ,

    REGISTER_AUTH_REQ,

    SEND_REQUEST_REQ,
    SEND_REQUEST_CONF,

    HOOK_DATA_REQ,
    HOOK_DATA_IND,

    HOOK_CANCELED_REQ,

    TABLES_CHANGED_IND,

    SEND_CLIENT_REQUEST_REQ,
    SEND_CLIENT_REQUEST_CONF,

    /// <summary>
    /// Any member added before MAX raises it by one.
    /// </summary>
    MAX
  };
}
