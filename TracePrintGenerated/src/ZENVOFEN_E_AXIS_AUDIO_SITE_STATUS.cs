/*
 * Site statuses are numbered 0 to 3, with UNKNOWN as the default 0, and MAX is 4.
 */
namespace TracePrintGenerated
{
	public enum ZENVOFEN_E_AXIS_AUDIO_SITE_STATUS
	{
		UNKNOWN,
		OK,
		CREATE_SITE,
		JOINING_SITE,
		MAX
	}
}
