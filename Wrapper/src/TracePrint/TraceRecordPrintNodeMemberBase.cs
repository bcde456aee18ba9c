/*
 * Base of the member-stack entries that label values printed into a node's Contents. Open pushes
 * the entry onto the owner's CurrentMember, saving the previous one, records the current Contents
 * length, and opens a bracket for constructed members. CloseMember closes that bracket, inserts a
 * name label at the recorded position and restores the saved member, so opens and closes must
 * nest.
 */
using System;
using System.Linq;
using System.Text;

namespace Wrapper.TracePrint
{
    public class TraceRecordPrintNodeMemberBase
    {
        public TraceRecordPrintNode Owner;
        public TraceRecordPrinter Printer;
        public TraceRecordElementBaseType Member;
        TraceRecordPrintNodeMemberBase Prev;
        int NamePosition;
        public TraceRecordPrintNodeMemberHead Head;
        protected Int32[] Indexes;

        protected TraceRecordPrintNodeMemberBase(TraceRecordPrintNode N, TraceRecordPrinter P, TraceRecordElementBaseType M)
        {
            Owner = N;
            Printer = P;
            Member = M;
        }

        public void Open()
        {
            Prev = Owner.CurrentMember;
            Owner.CurrentMember = this;
            NamePosition = Owner.Contents.Length;
            if (Member != null && Member.IsConstructed)
            {
                Owner.AppendContentsOpenBracket();
            }
        }
        public void CloseMember()
        {
            // The label is built from the member name, its ArrayIndex when not -1, and every entry
            // of Indexes, each as "[n]". For example, name "arr" with Indexes {2, 0} gives
            // "arr[2][0]: ", and a null Member gives just "[2][0]: ".
            StringBuilder Name = new StringBuilder();
            if (Member != null)
            {
                if (Member.IsConstructed)
                {
                    Owner.AppendContentsCloseBracket();
                }
                Name.Append(Member.Name);
                if (Member.ArrayIndex != -1)
                {
                    Name.Append(Printer.Format("[{0}]", Member.ArrayIndex));
                }
            }
            if (Indexes != null)
            {
                foreach (Int32 Index in Indexes)
                {
                    Name.Append(Printer.Format("[{0}]", Index));
                }
            }
            Name.Append(": ");
            // Inserting at the saved position puts the label before the value appended since Open;
            // e.g. "a: 1,3" with position 5 becomes "a: 1,b: 3".
            Owner.Contents.Insert(NamePosition, Name);
            Owner.CurrentMember = Prev;
        }
    }
}
