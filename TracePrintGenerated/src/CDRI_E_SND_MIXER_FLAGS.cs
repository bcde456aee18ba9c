/*
 * Mixer bits 1, 2 and 4, so all three together give 7.
 */
namespace TracePrintGenerated
{
	[System.Flags]
	public enum CDRI_E_SND_MIXER_FLAGS : int
	{
		MUTE_NEW_ATTACHED_INPUT = 4,
		SEND_OUTPUT_LEVEL_CTRL = 2,
		SEND_INPUT_LEVEL_CTRL = 1,
	}
}
