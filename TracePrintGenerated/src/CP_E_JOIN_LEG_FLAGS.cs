/*
 * Three combinable bits 1, 2 and 4; for example, REMAIN|INCOMING yields 3.
 */
namespace TracePrintGenerated {

[System.Flags]
public enum CP_E_JOIN_LEG_FLAGS {
	REMAIN			=	1,
	INCOMING			=	2,
	NO_NOTIFY	=	4
}

}
