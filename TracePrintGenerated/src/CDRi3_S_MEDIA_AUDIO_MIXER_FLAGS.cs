/*
 * Three combinable mixer bits, 1, 2 and 4; all of them together make 7.
 */
namespace TracePrintGenerated {

[System.Flags]
public enum CDRI3_S_MEDIA_AUDIO_MIXER_FLAGS {
	SEND_INPUT_LEVEL_CTRL     =	1,
	SEND_OUTPUT_LEVEL_CTRL    =	2,
	MUTE_NEW_ATTACHED_INPUT   =	4
}

}
