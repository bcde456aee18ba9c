/*
 * PAUSE is pinned to 0 and later actions follow in order up to PLAY_PARAM at 6; MAX is 7.
 */
namespace TracePrintGenerated {

    public enum SW_E_PROGRESS_ACTION {
        PAUSE = 0,
	    PLAY_SOUND,
	    AGAIN,
	    REPEAT,
	    PLAY_SEQUENCE,
	    OFF,
		PLAY_PARAM,
	    MAX
    };
}
