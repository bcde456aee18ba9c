/*
 * File commands RUN, PAUSE and SEEK as 0–2, with MAX (3) counting them.
 */
namespace TracePrintGenerated
{
	public enum CDRI_E_SND_FILE_CMD : int
	{
		SEEK = 2,
		PAUSE = 1,
		RUN = 0,
		MAX = 3,
	}
}
