/*
 * The single key type SPEAKER is 0, so MAX equals the count, 1.
 */
namespace TracePrintGenerated {

public enum COLL_E_NM_NSP_NOTIFICATION_KEY_TYPE {
	SPEAKER,
	MAX
}

}
