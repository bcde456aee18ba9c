/*
 * Flags enum with only one bit defined, SPARE at 1.
 */
namespace TracePrintGenerated {

[System.Flags]
public enum CDRI3_E_PVD_RESOURCE_SETUP_FLAGS {
	SPARE	=	1
}

}
