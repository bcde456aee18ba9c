/*
 * Seven site methods are numbered 0 to 6 in declaration order, and MAX equals 7.
 */
namespace TracePrintGenerated
{
	public enum ZENVOFEN_E_AXIS_AUDIO_SITE_METHOD
	{
		GET_SITE,
		CREATE_SITE,
		GET_DIS_DEVS,
		DESTROY_SITE,
		ADD_DEV,
		REMOVE_DEV,
		CONFIG,
		MAX
	}
}
