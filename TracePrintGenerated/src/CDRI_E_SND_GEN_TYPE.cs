/*
 * Generator types where SIN is the only one, so MAX is 1.
 */
namespace TracePrintGenerated
{
	public enum CDRI_E_SND_GEN_TYPE : int
	{
		SIN = 0,
		MAX = 1,
	}
}
