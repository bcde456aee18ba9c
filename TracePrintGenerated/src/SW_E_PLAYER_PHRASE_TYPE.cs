/*
 * Phrase types PROGRESS 0, FILE 1 and FILE_ID 2; MAX is 3.
 */
namespace TracePrintGenerated
{
    public enum SW_E_PLAYER_PHRASE_TYPE
    {
        PROGRESS,
        FILE,
        FILE_ID,
        MAX
    }
}
