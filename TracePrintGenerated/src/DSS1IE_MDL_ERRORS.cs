/*
 * Letters A to O run 1 to 15 with no member at 0, so MAX is 16.
 */
namespace TracePrintGenerated {

public enum DSS1IE_MDL_ERRORS {
	A	=	1,
	B,
	C,
	D,
	E,
	F,
	G,
	H,
	I,
	J,
	K,
	L,
	M,
	N,
	O,
	MAX
}

}
