/*
 * Three combinable bits 1, 2 and 4; for example, LOCK|NO_DEFAULT_RESOURCE is 5.
 */
namespace TracePrintGenerated {

[System.Flags]
public enum CDRI3_E_PVD_SETUP_FLAGS {
	LOCK                  =	1,
	MULTI_TRANSACTIONAL   =	2,
	NO_DEFAULT_RESOURCE   =	4
}

}
