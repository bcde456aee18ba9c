/*
 * Audio control kinds 0 and 1, with MAX equal to their count, 2.
 */
namespace TracePrintGenerated
{
	public enum CDRI_E_AUDIO_CONTROL_TYPE : int
	{
		MAX = 2,
		ENDPOINT_VOLUME = 1,
		DEFAULT_VOLUME = 0,
	}
}
