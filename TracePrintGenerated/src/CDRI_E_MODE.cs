/*
 * Mode values run 0 to 3, and MAX equals their count, 4.
 */
namespace TracePrintGenerated {

public enum CDRI_E_MODE {
	NONE,
	RX,
	TX,
	RXTX,
	MAX
}

}
