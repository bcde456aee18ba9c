/*
 * Numbers the trace address fields in order, from SrcHnd = 0 to Q931_Cr = 9, and MAX = 10 is their
 * count.
 */
namespace TracePrintGenerated
{
    public enum KerDefinesTraceAddresses : int
    {
        SrcHnd,
        DestHnd,
        CoreId,
        MsgbRef,
        CdriType,
        SwChannel,
        Q931_Sapi,
        Q931_Tei,
        Q931_Ces,
        Q931_Cr,
        MAX,
    }
}
