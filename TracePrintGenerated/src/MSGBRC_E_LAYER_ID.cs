/*
 * Numbers the layer ids by position, from LL = 0 to MSGB_HL = 11. MAX = 12 is the count of layers.
 */
namespace TracePrintGenerated
{
    public enum MSGBRC_E_LAYER_ID : int
    {
        LL,
        PACKET,
        UNSYNC,
        SLP,
        MLP_MNG,
        MLP_SERVER,
        MLP_CHILD,
        WRAPPER_SERVER,
        WRAPPER_CHILD,
        MSGB,
        MSGB_PIPE,
        MSGB_HL,
        MAX
    }
}
