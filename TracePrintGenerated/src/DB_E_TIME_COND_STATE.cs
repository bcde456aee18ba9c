/*
 * INVALID takes 0, so FALSE is 1 and TRUE is 2; MAX is 3.
 */
namespace TracePrintGenerated {

public enum DB_E_TIME_COND_STATE {
	INVALID,
	FALSE,
	TRUE,
	MAX
}

}
