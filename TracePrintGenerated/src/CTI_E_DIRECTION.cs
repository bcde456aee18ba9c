/*
 * IN is 0, OUT is 1 and MAX is 2.
 */
namespace TracePrintGenerated {

public enum CTI_E_DIRECTION {
	IN,
	OUT,
	MAX
}

}
