/*
 * Eleven bits with no member at 128, since VOLATILE is 64 and TDO 256; all eleven set sum to 3967.
 */
namespace TracePrintGenerated {

[System.Flags]
public enum DB_T_TABLE_FLAGS {
	BOOTSTRAP			=	1,
	METADATA			=	2,
	PERSONAL			=	4,
	PRIVATE				=	8,
	BOUND				=	16,
	EXTERN_RO			=	32,
	VOLATILE				=	64,
	TDO					=	256,
	TIME_CONDITIONED	=	512,
	DISAPPEARING_FK	=	1024,
	SECURE				=	2048
}

}
