/*
 * Six single-bit flags from 1 to 32 can be combined by bitwise OR, so all six set total 63.
 */
namespace TracePrintGenerated {

[System.Flags]
public enum CDRI3_E_PVD_RESOURCE_FLAGS {
	LOCK        =	1,
	REMOVE      =	2,
	ADDRESSED   =	4,
	ENABLE      =	8,
	REGISTERED  =	16,
	READY       =	32
}

}
