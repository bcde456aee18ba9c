/*
 * Five error codes are numbered 0 to 4, and MAX equals 5.
 */
namespace TracePrintGenerated {

public enum CP_E_ERROR {
	NO_IE,
	IE_NOCP,
	IE_NOOP,
	INVALID_CR,
	OUT_OF_CR,
	MAX
}

}
