/*
 * Five trace object kinds are numbered 0 to 4, and MAX equals 5.
 */
namespace TracePrintGenerated {

public enum CDRI_E_TRACE_OBJECT {
	USR_MSG,
	RX_MSG,
	RX_DATA_MSG,
	TX_MSG,
	TX_DATA_MSG,
	MAX
}

}
