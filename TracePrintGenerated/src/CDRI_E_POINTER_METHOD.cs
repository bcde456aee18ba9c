/*
 * Pointer methods are numbered 0 to 3, and the trailing MAX equals their count, 4.
 */
namespace TracePrintGenerated {

public enum CDRI_E_POINTER_METHOD {
	IGNORE,
	BEGIN,
	CURRENT,
	END,
	MAX
}

}
