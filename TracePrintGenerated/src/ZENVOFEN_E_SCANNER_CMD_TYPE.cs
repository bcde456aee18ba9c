/*
 * Six scanner commands are numbered 0 to 5 in declaration order, and MAX equals 6.
 */
namespace TracePrintGenerated
{
	public enum ZENVOFEN_E_SCANNER_CMD_TYPE
	{
		CONN,
		ENUM,
		CHNG,
		RSRT,
		BLNK,
		IGNR,
		MAX
	}
}
