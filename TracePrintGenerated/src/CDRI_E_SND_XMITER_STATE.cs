/*
 * Transmitter states SYNCHRONOUS (0) and NOT_SYNCHRONOUS (1), with MAX 2.
 */
namespace TracePrintGenerated
{
	public enum CDRI_E_SND_XMITER_STATE : int
	{
		NOT_SYNCHRONOUS = 1,
		SYNCHRONOUS = 0,
		MAX = 2,
	}
}
