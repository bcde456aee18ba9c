/*
 * Trace states CREATE through DESTROY, valued 0 to 3, with MAX 4.
 */
namespace TracePrintGenerated
{
	public enum CDRI_E_RM_TRACE_STATE : int
	{
		DESTROY = 3,
		CREATE = 0,
		DELETE = 2,
		CHANGE = 1,
		MAX = 4,
	}
}
