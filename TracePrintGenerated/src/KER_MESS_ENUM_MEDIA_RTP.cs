/*
 * RTP timeout message codes 0 and 1, with MAX giving 2.
 */
namespace TracePrintGenerated
{
	public enum KER_MESS_ENUM_MEDIA_RTP : int
	{
		DECODE_TIMEOUT = 1,
		ENCODE_TIMEOUT = 0,
		MAX = 2,
	}
}
