/*
 * Flags enum with a single bit, READY = 1; zero means no flag is set.
 */
namespace TracePrintGenerated {

[System.Flags]
public enum CDRI3_E_PVD_FLAGS {
	READY	=	1
}

}
