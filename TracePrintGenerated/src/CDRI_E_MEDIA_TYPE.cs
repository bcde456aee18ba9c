/*
 * Media kinds AUDIO (0) and VIDEO (1), with MAX giving their count.
 */
namespace TracePrintGenerated
{
	public enum CDRI_E_MEDIA_TYPE : int
	{
		VIDEO = 1,
		AUDIO = 0,
		MAX = 2,
	}
}
