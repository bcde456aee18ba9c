/*
 * Protocol types run 0 to 3 with NONE at zero, and MAX equals 4.
 */
namespace TracePrintGenerated {

public enum CTI_E_PROTOCOL_TYPE {
	NONE,
	NNB_XML,
	NNB_XML_AOC,
	NNB_HTTP,
	MAX
}

}
