/*
 * Six combinable bits run 1 to 32; for example, Q850_VALID|SIP_VALID yields 34.
 */
namespace TracePrintGenerated {

[System.Flags]
public enum CPT_E_CAUSE_MAP_FLAGS {
	MASK_STACK		=	1,
	Q850_VALID		=	2,
	Q850_LOC_TEST	=	4,
	Q850_LOC_SET	=	8,
	GSM_VALID		=	16,
	SIP_VALID		=	32
}

}
