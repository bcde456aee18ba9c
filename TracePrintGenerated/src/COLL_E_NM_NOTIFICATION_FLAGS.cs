/*
 * Flags enum defining just one bit, SPARE, valued 1.
 */
namespace TracePrintGenerated {

[System.Flags]
public enum COLL_E_NM_NOTIFICATION_FLAGS {
	SPARE	=	1
}

}
