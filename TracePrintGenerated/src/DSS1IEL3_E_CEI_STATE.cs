/*
 * CEI states run 0 to 4 with FREE at zero, and MAX equals 5.
 */
namespace TracePrintGenerated {

public enum DSS1IEL3_E_CEI_STATE {
	FREE,
	RELEASED,
	WAIT_ESTABLISH,
	ESTABLISH,
	WAIT_RELEASE,
	MAX
}

}
