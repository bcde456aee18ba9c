/*
 * IO flag set whose only defined bit is SEEKABLE, value 1.
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum CDRI_WIN_B_IO_FLAG : int
	{
		SEEKABLE = 1,
	}
}
