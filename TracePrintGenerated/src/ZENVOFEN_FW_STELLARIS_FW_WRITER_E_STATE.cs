/*
 * Writer states are numbered 0 to 5, with IDLE as the default 0, and MAX is 6.
 */
namespace TracePrintGenerated
{
	public enum ZENVOFEN_FW_STELLARIS_FW_WRITER_E_STATE
	{
		IDLE,
		FORMAT_QUERY,
		PARSE_HEAD,
		WRITE,
		CLOSE,
		ERROR,
		MAX
	}
}
