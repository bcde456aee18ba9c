/*
 * Process modes MASTER (0) and SLAVE (1), with MAX giving 2.
 */
namespace TracePrintGenerated
{
	public enum MEDIA_E_PROCESS_MODE : int
	{
		SLAVE = 1,
		MASTER = 0,
		MAX = 2,
	}
}
