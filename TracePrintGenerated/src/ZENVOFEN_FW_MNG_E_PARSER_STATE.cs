/*
 * Six parser states are numbered 0 to 5, with PRE_HEADER as 0, and MAX is 6.
 */
namespace TracePrintGenerated
{
	public enum ZENVOFEN_FW_MNG_E_PARSER_STATE
	{
		PRE_HEADER,
		HEADER,
		PRE_VERSION,
		VERSION,
		CRC,
		AXIS_HEADER,
		MAX
	}
}
