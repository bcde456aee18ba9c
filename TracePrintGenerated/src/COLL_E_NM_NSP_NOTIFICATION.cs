/*
 * The single notification value APP_RESTART is 0, so MAX is 1.
 */
namespace TracePrintGenerated {

public enum COLL_E_NM_NSP_NOTIFICATION {
	APP_RESTART,
	MAX
}

}
