/*
 * One object type, SESSION_SOURCE at 0, so MAX is 1.
 */
namespace TracePrintGenerated {

public enum CTI_ELLELIX_E_OBJECT_TYPE {
	SESSION_SOURCE,
	MAX
}

}
