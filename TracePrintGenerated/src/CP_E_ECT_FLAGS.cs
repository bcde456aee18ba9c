/*
 * Five combinable bits run 1 to 16; for example, RELEASE|NO_NOTIFY equals 20.
 */
namespace TracePrintGenerated {

[System.Flags]
public enum CP_E_ECT_FLAGS {
	OPONENT				=	1,
	TRANSFER_RETURN		=	2,
	RELEASE				=	4,
	NO_CLEAR				=	8,
	NO_NOTIFY			=	16
}

}
