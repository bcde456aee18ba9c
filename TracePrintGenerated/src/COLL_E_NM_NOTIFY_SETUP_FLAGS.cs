/*
 * Flags enum with one bit, ASSERT_STATE, valued 1.
 */
namespace TracePrintGenerated {

[System.Flags]
public enum COLL_E_NM_NOTIFY_SETUP_FLAGS {
	ASSERT_STATE	=	1
}

}
