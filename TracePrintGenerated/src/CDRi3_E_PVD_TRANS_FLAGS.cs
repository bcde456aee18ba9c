/*
 * Twelve distinct bits run from 1 to 2048; for example, OPEN|ENABLE combines to 12, and all twelve
 * fit in the low twelve bits.
 */
namespace TracePrintGenerated {

[System.Flags]
public enum CDRI3_E_PVD_TRANS_FLAGS {
	ATTACH			=	1,
	OWNER_PROCESS	=	2,
	OPEN				=	4,
	ENABLE			=	8,
	ERROR_IND		=	16,
	STATE_REQ		=	32,
	OPEN_CONF		=	64,
	ENABLE_CONF		=	128,
	OPEN_REQ			=	256,
	CLOSE_REQ		=	512,
	ENABLE_REQ		=	1024,
	DISABLE_REQ		=	2048
}

}
