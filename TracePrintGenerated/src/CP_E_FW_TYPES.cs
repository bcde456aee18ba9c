/*
 * Four combinable bits 1, 2, 4 and 8; all four set give 15.
 */
namespace TracePrintGenerated {

[System.Flags]
public enum CP_E_FW_TYPES {
	CFU	=	1,
	CFNA	=	2,
	CFEC	=	4,
	CFW	=	8
}

}
