/*
 * Four settings are numbered 0 to 3 implicitly, so MAX holds 4.
 */
namespace TracePrintGenerated
{
	public enum MS_E_SME
	{
		DEFAULT,
		BY_SETTINGS,
		ALLWAYS,
		NEVER,
		MAX
	}
}
