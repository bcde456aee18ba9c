/*
 * Three combinable bits 1, 2 and 4; both ENABLED bits together give 3.
 */
namespace TracePrintGenerated {

[System.Flags]
public enum CP_E_OVERLAP_INFO {
	SENDING_ENABLED		=	1,
	RECEIVING_ENABLED	=	2,
	DIALING				=	4
}

}
