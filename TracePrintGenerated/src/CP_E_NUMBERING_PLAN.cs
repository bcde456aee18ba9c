/*
 * Eight plans are numbered 0 to 7 with DEFAULT at 0, and MAX is 8.
 */
namespace TracePrintGenerated {

public enum CP_E_NUMBERING_PLAN {
	DEFAULT,
	UNKNOWN,
	ISDN,
	DATA,
	TELEX,
	NATIONAL,
	PRIVATE,
	ERMES,
	MAX
}

}
