/*
 * HDLC mode bits 1 through 128, one per name, together filling a byte (0–255).
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum CDRI_B_HDLC_MODE : int
	{
		DATA_INVERSION = 128,
		EVEN_FRAME_ONLY = 64,
		ODD_FRAME_ONLY = 32,
		TRANSPARENT = 16,
		CRC32 = 8,
		CRC16 = 4,
		ITF_FLAGS = 2,
		ITF_IDLE = 1,
	}
}
