/*
 * Holds the data every trace record shares: its raw body, id, time, and groups of element
 * addresses, each group with its own count. Derived record types fill the groups through
 * FillAddresses, and GetValuesSize totals them.
 */
using System;

namespace Wrapper.Trace {
    public class TraceAddrMember {
        public String Value;
        public String Name;
    }

    public class AddressCollection {
        public Int32 Count;
        public TracePrint.TraceRecordElementBaseType[] Addr;

        public AddressCollection() {
            Addr = null;
            Count = 0;
        }
    }

    public class TraceRecordBase {
        public AddressCollection[] Addresses { get; set; }
        public AddressCollection[] AssociatedAddresses { get; set; }
        public Int32 StrLinesCount;
        public Boolean IsCollapsed;
        public Byte[] Body;
        public Int32 Id;
        public UInt32 Time;

        public TraceRecordBase() {
        }

        public void InitializeAssociatedAddresses() {
            // Builds ten empty groups, each with a null array and a count of zero, the same shape
            // TraceMain builds for its own address buffer.
            AssociatedAddresses = new AddressCollection[10];
            for (Int32 i = 0; i < 10; i++) {
                AssociatedAddresses[i] = new AddressCollection();
            }
        }

        /// <summary>
        /// Adds up the Count of every group rather than the array lengths, so counts of 2, 0 and 3
        /// give 5; Addresses must already be assigned.
        /// </summary>
        public int GetValuesSize() {
            int size = 0;
            
            for (int i = 0; i < Addresses.Length; i++) {
                size = size + Addresses[i].Count;
            }

            return size;
        }

        public virtual void FillAddresses() {
        }
    }
}
