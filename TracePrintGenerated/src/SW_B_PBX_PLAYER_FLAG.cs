/*
 * Two combinable bits, SYNC_PLAY 0x1 and DISCONNECT_IND 0x2; both together make 0x3.
 */
namespace TracePrintGenerated
{
    [System.Flags]
    public enum SW_B_PBX_PLAYER_FLAG
    {
        SYNC_PLAY = 0x1,
        DISCONNECT_IND = 0x2
    }
}
