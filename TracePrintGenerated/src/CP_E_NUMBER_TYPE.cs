/*
 * DEFAULT is -1, and UNKNOWN at 0 runs through INTERNATIONAL at 4, so MAX is 5.
 */
namespace TracePrintGenerated {

public enum CP_E_NUMBER_TYPE {
	DEFAULT		= -1,
	UNKNOWN		=	0,
	INTERNAL,
	LOCAL,
	NATIONAL,
	INTERNATIONAL,
	MAX
}

}
