/*
 * File result codes 0 and 1, with MAX (2) as their count.
 */
namespace TracePrintGenerated
{
	public enum CDRI_E_SND_FILE_RESULT : int
	{
		FORMAT_NOT_SUPPORTED = 1,
		FILE_DOES_NOT_EXIST = 0,
		MAX = 2,
	}
}
