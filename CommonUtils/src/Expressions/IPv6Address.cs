/*
 * Represents an IPv6 address as eight 16-bit groups with an optional prefix length. It is built
 * either from an array of parsed groups split into left and right parts, or from such an array
 * followed by an IPv4 tail. Constructors fill m_numbers with the most significant group at index
 * 7. CompareTo chooses between a plain group-by-group comparison and a subnet range check, which
 * uses MaskNumber to build the lowest and highest addresses of the masked side. Equals and the
 * constant hash code both follow from CompareTo's results.
 */
using System;

namespace CommonUtils.Expressions
{
	// Summary:
	//	IPv6 address presentation
	public class IPv6Address : IComparable<IPv6Address>
	{
		/// <summary>
		/// Results returned by CompareTo and its helpers; every comparison path ends in exactly one
		/// of these three values.
		/// </summary>
		public const int Less = -1;
		public const int Greater = 1;
		public const int Equal = 0;

		/// <summary>
		/// Bounds of one 16-bit group; Maximum (0xffff) is also the all-ones pattern that
		/// MaskNumber shifts to build group masks.
		/// </summary>
		private const int Minimum = 0;
		private const int Maximum = 65535;

		private bool m_hasMask = false;
		/// <summary>
		/// Index 0 holds Number1, the last group printed, and index 7 holds Number8, the first;
		/// comparisons treat index 7 as most significant.
		/// </summary>
		private int[] m_numbers = new int[8];
		
		// Summary:
		//	Constructor
		public IPv6Address(int number8, int number7, int number6, int number5, int number4, int number3, int number2, int number1)
		{
			this.m_numbers[7] = number8;
			this.m_numbers[6] = number7;
			this.m_numbers[5] = number6;
			this.m_numbers[4] = number5;
			this.m_numbers[3] = number4;
			this.m_numbers[2] = number3;
			this.m_numbers[1] = number2;
			this.m_numbers[0] = number1;
		}

		// Summary:
		//	Constructor
		public IPv6Address(int[] numbers, int leftPartCount, int rightPartCount)
		{
			// Only the left count is checked; the loops below fill slots from 7 downward with the
			// left groups, then zeros for the gap, then the right groups ending at slot 0.
			if (leftPartCount > 8)
			{
				throw new Exception(string.Format("There cannot be more then 8 numbers in IPv6 but {0} has been specified!", leftPartCount));
			}

			for (int i = 0; i < leftPartCount; i++)
			{
				this.m_numbers[7 - i] = numbers[7 - i];
			}

			for (int i = 0; i < (8 - leftPartCount - rightPartCount); i++)
			{
				this.m_numbers[7 - leftPartCount - i] = 0;
			}

			for (int i = 0; i < rightPartCount; i++)
			{
				// Right groups are read from numbers just after the left ones: with left 2 and
				// right 1, slots 7 and 6 take numbers[7] and numbers[6], slots 5 to 1 become 0,
				// and slot 0 takes numbers[5].
				this.m_numbers[rightPartCount - 1 - i] = numbers[7 - leftPartCount - i];
			}

			// Every construction through this constructor writes the address to the console, so
			// the masked and IPv4 constructors print it twice, the second time with the mask.
			Console.WriteLine("IPv6Address: {0}", this.ToString());
		}
		// Summary:
		//	Constructor
		public IPv6Address(int[] numbers, int leftPartCount, int rightPartCount, int mask)
			: this(numbers, leftPartCount, rightPartCount)
		{
			this.MaskUsed = true;
			this.Mask = mask;

			Console.WriteLine("IPv6Address: {0}", this.ToString());
		}

		// Summary:
		//	Constructor
		public IPv6Address(int[] numbers, int leftPartCount, int rightPartCount, IPv4Address ipv4)
			: this(numbers, leftPartCount, rightPartCount + 2)
		{
			// The chained call reserved two extra right slots, which are overwritten here with the
			// IPv4 bytes packed in pairs; Number4 192 and Number3 168 give (192 << 8) + 168 =
			// 49320, printed c0a8.
			this.m_numbers[1] = (ipv4.Number4 << 8) + ipv4.Number3;
			this.m_numbers[0] = (ipv4.Number2 << 8) + ipv4.Number1;
			
			// The mask flag and value are taken from the IPv4 address as they are.
			this.MaskUsed = ipv4.MaskUsed;
			this.Mask = ipv4.Mask;
			
			Console.WriteLine("IPv6Address: {0}", this.ToString());
		}

		/// <summary>
		/// mask is the number of prefix bits left for this group; clear keeps those top bits and
		/// zeroes the rest, otherwise the remaining low bits are set. For 0x1234 with mask 8,
		/// clearing gives 0x1200 and setting gives 0x12ff; mask 0 or less gives 0 or 0xffff, and 16
		/// or more returns the group unchanged.
		/// </summary>
		private int MaskNumber(int number, int mask, bool clear)
		{
			if (mask <= 0)
			{
				return clear ? 0 : Maximum;
			}

			if (mask >= 16)
			{
				return number;
			}

			return clear ?
				number & (Maximum >> (16 - mask) << (16 - mask)) :
				number | (Maximum >> mask);
		}

		/// <summary>
		/// Compares the groups from Number8 down to Number1, the same order as comparing the full
		/// 128-bit values; masks play no part.
		/// </summary>
		private int CompareNumbers(IPv6Address address)
		{
			if (this.Number8 < address.Number8)
			{
				return Less;
			}

			if (this.Number8 > address.Number8)
			{
				return Greater;
			}

			if (this.Number7 < address.Number7)
			{
				return Less;
			}

			if (this.Number7 > address.Number7)
			{
				return Greater;
			}

			if (this.Number6 < address.Number6)
			{
				return Less;
			}

			if (this.Number6 > address.Number6)
			{
				return Greater;
			}

			if (this.Number5 < address.Number5)
			{
				return Less;
			}

			if (this.Number5 > address.Number5)
			{
				return Greater;
			}

			if (this.Number4 < address.Number4)
			{
				return Less;
			}

			if (this.Number4 > address.Number4)
			{
				return Greater;
			}

			if (this.Number3 < address.Number3)
			{
				return Less;
			}

			if (this.Number3 > address.Number3)
			{
				return Greater;
			}

			if (this.Number2 < address.Number2)
			{
				return Less;
			}

			if (this.Number2 > address.Number2)
			{
				return Greater;
			}

			if (this.Number1 < address.Number1)
			{
				return Less;
			}

			if (this.Number1 > address.Number1)
			{
				return Greater;
			}

			return Equal;
		}

		// Summary:
		//	Compare method
		private int CompareSubnet(IPv6Address address1, IPv6Address address2)
		{
			// address2's mask is spread over the groups by subtracting 16 per group, so with mask
			// 120 groups 8 to 2 stay whole and group 1 keeps 8 bits; with host bits cleared this
			// gives the subnet's lowest address.
			IPv6Address v6mask = new IPv6Address(
				MaskNumber(address2.Number8, address2.Mask, true),
				MaskNumber(address2.Number7, address2.Mask - 16, true),
				MaskNumber(address2.Number6, address2.Mask - 32, true),
				MaskNumber(address2.Number5, address2.Mask - 48, true),
				MaskNumber(address2.Number4, address2.Mask - 64, true),
				MaskNumber(address2.Number3, address2.Mask - 80, true),
				MaskNumber(address2.Number2, address2.Mask - 96, true),
				MaskNumber(address2.Number1, address2.Mask - 112, true)
				);

			// The same walk with host bits set gives the subnet's highest address.
			IPv6Address v6upperMask = new IPv6Address(
				MaskNumber(address2.Number8, address2.Mask, false),
				MaskNumber(address2.Number7, address2.Mask - 16, false),
				MaskNumber(address2.Number6, address2.Mask - 32, false),
				MaskNumber(address2.Number5, address2.Mask - 48, false),
				MaskNumber(address2.Number4, address2.Mask - 64, false),
				MaskNumber(address2.Number3, address2.Mask - 80, false),
				MaskNumber(address2.Number2, address2.Mask - 96, false),
				MaskNumber(address2.Number1, address2.Mask - 112, false)
				);

			// address1 is Less below the lowest address, Greater above the highest, and Equal
			// anywhere in between, both ends included.
			int result = address1.CompareNumbers(v6mask);

			if (result == Less)
			{
				return Less;
			}

			if (result == Equal)
			{
				return Equal;
			}

			result = address1.CompareNumbers(v6upperMask);

			if (result == Greater)
			{
				return Greater;
			}

			return Equal;
		}

		// Summary:
		//	Compare method
		public int CompareTo(IPv6Address address)
		{
			if ((this.MaskUsed == false) && (address.MaskUsed == false))
			{
				return this.CompareNumbers(address);
			}

			if ((this.MaskUsed == false) && (address.MaskUsed == true))
			{
				return this.CompareSubnet(this, address);
			}

			// With the mask on this side, the range check runs with the roles swapped and its
			// result inverted, so a.CompareTo(b) and b.CompareTo(a) stay opposite.
			if ((this.MaskUsed == true) && (address.MaskUsed == false))
			{
				int result = CompareSubnet(address, this);

				if (result == Less)
				{
					return Greater;
				}

				if (result == Greater)
				{
					return Less;
				}

				return Equal;
			}

			// When both sides carry masks, only the groups are compared, so two prefixes with
			// equal groups but different lengths compare Equal.
			return this.CompareNumbers(address);
		}

		// Summary:
		//	String presentation
		public override string ToString()
		{
			// Each group prints as at least four lowercase hex digits, most significant first and
			// without zero compression; a mask is appended as a slash and a decimal number.
			return
				this.MaskUsed ?
				string.Format("{0:x4}:{1:x4}:{2:x4}:{3:x4}:{4:x4}:{5:x4}:{6:x4}:{7:x4}/{8}",
					this.Number8, this.Number7, this.Number6, this.Number5,
					this.Number4, this.Number3, this.Number2, this.Number1,
					this.Mask) :
				string.Format("{0:x4}:{1:x4}:{2:x4}:{3:x4}:{4:x4}:{5:x4}:{6:x4}:{7:x4}",
					this.Number8, this.Number7, this.Number6, this.Number5,
					this.Number4, this.Number3, this.Number2, this.Number1);
		}

		// Summary:
		//	GetHashCode
		public override int GetHashCode()
		{
			// Every address lies inside ::/0 and so equals it,
			// so only a constant hash stays consistent with Equals
			return 0;
		}

		// Summary:
		//	Equals method
		public override bool Equals(object obj)
		{
			IPv6Address address = obj as IPv6Address;

			if (address == null)
			{
				return false;
			}

			// Equality means CompareTo returns Equal, so an unmasked address equals every masked
			// address whose range contains it.
			return this.CompareTo(address) == Equal;
		}

		// Summary:
		//	Properties
		public int Number8
		{
			get
			{
				return this.m_numbers[7];
			}
		}
		public int Number7
		{
			get
			{
				return this.m_numbers[6];
			}
		}
		public int Number6
		{
			get
			{
				return this.m_numbers[5];
			}
		}
		public int Number5
		{
			get
			{
				return this.m_numbers[4];
			}
		}
		public int Number4
		{
			get
			{
				return this.m_numbers[3];
			}
		}
		public int Number3
		{
			get
			{
				return this.m_numbers[2];
			}
		}
		public int Number2
		{
			get
			{
				return this.m_numbers[1];
			}
		}
		public int Number1
		{
			get
			{
				return this.m_numbers[0];
			}
		}

		// Summary:
		//	Gets and sets whether this instance has a network mask
		public bool MaskUsed
		{
			get
			{
				return this.m_hasMask;
			}

			private set
			{
				this.m_hasMask = value;
			}
		}

		// Summary:
		//	Gets mask
		public int Mask
		{
			// Stays 0 when no mask was given.
			get;
			private set;
		}

		// Summary:
		//	Check that all the numbers are in [0;65535] and the mask is valid if any.
		public bool IsValid
		{
			get
			{
				// The mask range 1 to 128 is enforced only when MaskUsed is set.
				return ((Minimum <= this.Number8) && (this.Number8 <= Maximum)) &&
					 ((Minimum <= this.Number7) && (this.Number7 <= Maximum)) &&
					 ((Minimum <= this.Number6) && (this.Number6 <= Maximum)) &&
					 ((Minimum <= this.Number5) && (this.Number5 <= Maximum)) &&
					 ((Minimum <= this.Number4) && (this.Number4 <= Maximum)) &&
					 ((Minimum <= this.Number3) && (this.Number3 <= Maximum)) &&
					 ((Minimum <= this.Number2) && (this.Number2 <= Maximum)) &&
					 ((Minimum <= this.Number1) && (this.Number1 <= Maximum)) &&
					 (this.MaskUsed == false || ((this.Mask >= 1) && (this.Mask <= 128)));
			}
		}
	}
}
