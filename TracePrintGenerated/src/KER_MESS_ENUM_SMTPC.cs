/*
 * Numbers the SMTPC message kinds from zero upward, so MAX, declared last, equals ten.
 */
namespace TracePrintGenerated

{

  public enum KER_MESS_ENUM_SMTPC

  {

    SUBSCRIBE_REQ = 0,

    GET_CONFIG_REQ,

    CONFIG_REQ,

    CONFIG_IND,

    INSERT_IND,

    CHANGE_IND,

    STACK_LOGIN_IND,

    STACK_LOGOUT_IND,



    TRANSPORT_START_CONF,

    TRANSPORT_STOP_CONF,



    MAX

};

}
