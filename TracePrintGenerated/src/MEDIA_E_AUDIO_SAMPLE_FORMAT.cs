/*
 * Sample formats 0 to 4 with S8 first, and MAX (5) counting them.
 */
namespace TracePrintGenerated
{
	public enum MEDIA_E_AUDIO_SAMPLE_FORMAT : int
	{
		DOUBLE = 4,
		FLOAT = 3,
		S24 = 2,
		S16 = 1,
		S8 = 0,
		MAX = 5,
	}
}
