/*
 * Transaction states run 0 to 4 with IDLE first, and MAX equals their count, 5.
 */
namespace TracePrintGenerated {

public enum CDRI3_E_PVD_TRANS_STATE {
	IDLE,
	OPEN,
	CLOSE,
	ENABLE,
	DISABLE,
	MAX
}

}
