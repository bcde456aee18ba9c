/*
 * MFT kinds numbered 0 to 3, with MAX (4) as their count.
 */
namespace TracePrintGenerated
{
	public enum CDRI_E_MFT_TYPE : int
	{
		MAX = 4,
		FAX = 3,
		CONGESTION = 2,
		DIAL = 1,
		DTMF = 0,
	}
}
