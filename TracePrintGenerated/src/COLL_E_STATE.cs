/*
 * States are numbered 0 to 4 in declared order, and MAX equals 5.
 */
namespace TracePrintGenerated {

public enum COLL_E_STATE {
	INIT,
	DB_LOAD,
	ITF_INIT,
	READY,
	EXIT,
	MAX
}

}
