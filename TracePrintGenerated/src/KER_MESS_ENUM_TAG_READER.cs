/*
 * Reader messages READ_REQ (0) and READ_CONF (1), with MAX 2.
 */
namespace TracePrintGenerated
{
	public enum KER_MESS_ENUM_TAG_READER : int
	{
		READ_CONF = 1,
		READ_REQ = 0,
		MAX = 2,
	}
}
