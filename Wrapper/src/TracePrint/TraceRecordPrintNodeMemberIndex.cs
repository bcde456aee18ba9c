/*
 * Labels one array element line with the head's member and a copy of the head's index path taken
 * when the entry is created, so later index changes do not alter it.
 */
namespace Wrapper.TracePrint
{
    public class TraceRecordPrintNodeMemberIndex : TraceRecordPrintNodeMemberBase
    {
        public TraceRecordPrintNodeMemberIndex(TraceRecordPrintNode N, TraceRecordPrintNodeMemberHead MemberNode)
            : base(N, MemberNode.Printer, MemberNode.Member)
        {
            Head = MemberNode;
            Head.AddIndex(this);
            Indexes = Head.GetIndexes();
        }
    }
}
