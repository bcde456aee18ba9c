/*
 * Six combinable bits run 1 to 32, and all six set total 63.
 */
namespace TracePrintGenerated {

[System.Flags]
public enum CP_E_LOGIN_PARAMS {
	NAMES			=	1,
	PRESENCE		=	2,
	HOLD_LEVEL		=	4,
	HOLD_INFO		=	8,
	ACTIVE_ALERT	=	16,
	DISC_ON_CGT	=	32
}

}
