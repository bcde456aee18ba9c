/*
 * Audio format codes, where UNKNOWN is 0 and MAX (8) is one past OPUS.
 */
namespace TracePrintGenerated
{
	public enum CDRI_E_AUDIO_FORMAT_TYPE : int
	{
		UNKNOWN = 0,
		OPUS = 7,
		MP3 = 6,
		MP2 = 5,
		G711_ULAW = 4,
		G711_ALAW = 3,
		PCM_FLOAT = 2,
		PCM = 1,
		MAX = 8,
	}
}
