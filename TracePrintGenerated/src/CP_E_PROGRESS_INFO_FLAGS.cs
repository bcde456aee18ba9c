/*
 * Six bits run 1 to 32: the RESET bits fill the low three (7) and the REQUEST bits the next three
 * (56).
 */
namespace TracePrintGenerated {

[System.Flags]
public enum CP_E_PROGRESS_INFO_FLAGS {
	RESET_ALERT			=	1,
	RESET_CONNECT		=	2,
	RESET_DISCONNECT		=	4,
	REQUEST_DIAL			=	8,
	REQUEST_ALERT		=	16,
	REQUEST_CONGESTION	=	32
}

}
