/*
 * Holds an IPv4 address, optionally with a prefix length, as four octets whose packed value sets
 * the order. Comparing a plain address with a masked one tests whether it lies inside that subnet,
 * and Equals and GetHashCode follow this comparison.
 */
namespace CommonUtils.Expressions
{
    // Summary:
    //	IPv4 address presentation, Number4 is the first octet
    public class IPv4Address
    {
        public IPv4Address(int number4, int number3, int number2, int number1)
        {
            Number4 = number4;
            Number3 = number3;
            Number2 = number2;
            Number1 = number1;
        }

        public IPv4Address(int number4, int number3, int number2, int number1, int mask)
            : this(number4, number3, number2, number1)
        {
            MaskUsed = true;
            Mask = mask;
        }

        public int Number4 { get; private set; }
        public int Number3 { get; private set; }
        public int Number2 { get; private set; }
        public int Number1 { get; private set; }
        public bool MaskUsed { get; private set; }
        public int Mask { get; private set; }

        private uint Value
        {
            get { return (uint)((Number4 << 24) | (Number3 << 16) | (Number2 << 8) | Number1); }
        }

        // Summary:
        //	-1, 0 or 1; an address inside a subnet compares equal to it
        public int CompareTo(IPv4Address address)
        {
            // Both plain or both masked: only the packed values are compared, and the masks are
            // ignored.
            if (MaskUsed == address.MaskUsed)
                return Value.CompareTo(address.Value) < 0 ? -1 : Value == address.Value ? 0 : 1;
            // Masked against plain: the roles are swapped so that the plain address is this, and
            // the sign is flipped.
            if (MaskUsed)
                return -address.CompareTo(this);
            uint net = address.Mask <= 0 ? 0 : address.Mask >= 32 ? uint.MaxValue : uint.MaxValue << (32 - address.Mask);
            if (Value < (address.Value & net))
                return -1;
            return Value > (address.Value | ~net) ? 1 : 0;
        }

        public override bool Equals(object obj)
        {
            IPv4Address address = obj as IPv4Address;
            return address != null && CompareTo(address) == 0;
        }

        public override int GetHashCode()
        {
            // Every address lies inside 0.0.0.0/0 and so equals it,
            // so only a constant hash stays consistent with Equals
            return 0;
        }

        public override string ToString()
        {
            return MaskUsed ? string.Format("{0}.{1}.{2}.{3}/{4}", Number4, Number3, Number2, Number1, Mask) :
                string.Format("{0}.{1}.{2}.{3}", Number4, Number3, Number2, Number1);
        }
    }
}
