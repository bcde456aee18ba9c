/*
 * Wraps generated type metadata and formats enum and bitfield values for trace printing.
 * BaseTypeDescriptor copies a generated descriptor and attaches a default formatter and two
 * optional TracePrintFormatInfo objects. EnumBitfieldConvertibleFormattableObject shows a value as
 * its descriptor name when one exists, otherwise it defers to the wrapped value, and it passes
 * every IConvertible conversion through to that value. BitfieldObject splits a raw uint into a
 * simple part, members and leftover bits, turns each member into a BitfieldObjectMember, and joins
 * the parts with commas.
 */
using System.Collections.Generic;
using System;
using System.Text;
using CommonUtils.DefsGen;

namespace Wrapper.TracePrint
{
    public class BaseTypeDescriptor
    {
        TracePrintGenerated.KerDefinesGeneratedTypes m_Id;

        public TracePrintGenerated.KerDefinesGeneratedTypes Id
        {
            get { return m_Id; }
        }

        public TypeContents Contents;
        public TracePrintGenerated.KerDefinesGeneratedTypes PointerBaseId;

        public int OrdinalWidth;
        public int ExplicitWidth;
        public int ImplicitWidth;
        public bool ContainsPointer;
        public bool Signed;

        public FormaterTypeDelegate Formater;

        public TracePrintFormatInfo FormatInfo;
        // This maybe doesn't belong here.
        // We insert additional information about basic type
        // - editing attribute defined in this type.
        public TracePrintFormatInfo TopAttrFormatInfo;

        /// <summary>
        /// Formater comes from TraceRecordPrinter, chosen by content kind and id; each format info
        /// is null when its generated format and argument strings are both null, because Create is
        /// then called with line -1.
        /// </summary>
        public BaseTypeDescriptor(TracePrintGenerated.BaseTypeGeneratedDescriptor GD)
        {
            this.m_Id = GD.Id;
            this.Contents = GD.Contents;
            this.PointerBaseId = GD.PointerBaseId;
            this.OrdinalWidth = GD.OrdinalWidth;
            this.ExplicitWidth = GD.ExplicitWidth;
            this.ImplicitWidth = GD.ImplicitWidth;
            this.ContainsPointer = GD.ContainsPointer;
            this.Signed = GD.Signed;
            this.Formater = TraceRecordPrinter.GetDefaultFormaterTypeDelegate(this.Contents, m_Id);
            this.FormatInfo = TracePrintFormatInfo.Create(GD.TraceFormat, GD.TraceArgs);
            this.TopAttrFormatInfo = TracePrintFormatInfo.Create(GD.TraceTopAttrFormat, GD.TraceTopAttrArgs);
        }
    }

    internal class BitfieldObjectMember
    {
        private BitfieldDescriptorMember MemberDesc;
        private int NameIndex;
        private IConvertible EnumObject;

        public BitfieldObjectMember(BitfieldDescriptorMember MemberDesc, int NameIndex, IConvertible EnumObject)
        {
            this.MemberDesc = MemberDesc;
            this.NameIndex = NameIndex;
            this.EnumObject = EnumObject;
        }



        /// <summary>
        /// Uses the owner's name-table entry when NameIndex is set and the member's own name
        /// otherwise, then appends the value in parentheses when there is one, e.g. "Mode(3)".
        /// </summary>
        internal string ToString(IFormatProvider provider)
        {
            string s;
            if (this.NameIndex != -1)
            {
                s = this.MemberDesc.Owner.GetName(this.NameIndex);
            }
            else
            {
                s = this.MemberDesc.Name;
            }
            if (this.EnumObject != null)
            {
                return String.Format(provider, "{0}({1})", s, this.EnumObject);
            }
            return s;
        }
    }

    /// <summary>
    /// O is kept through as-casts, so if O does not implement IConvertible or IFormattable, that
    /// field is null and any call that falls through to it throws a NullReferenceException.
    /// </summary>
    public class EnumBitfieldConvertibleFormattableObject : IConvertible, IFormattable
    {
        protected EnumBitFieldBaseDescriptor Owner;
        private int NameIndex;
        private IConvertible ConvertibleValue;
        private IFormattable FormattableValue;
        

        public EnumBitfieldConvertibleFormattableObject(EnumBitFieldBaseDescriptor Owner, object O, int NameIndex)
        {
            this.NameIndex = NameIndex;
            this.Owner = Owner;
            this.ConvertibleValue = O as IConvertible;
            this.FormattableValue = O as IFormattable;
        }

        /// <summary>
        /// A name from Owner.GetName for NameIndex replaces the value; the wrapped value is printed
        /// only when that name is null.
        /// </summary>
        public override string ToString()
        {
            string Name = this.Owner.GetName(this.NameIndex);
            if (Name != null)
            {
                return Name;
            }
            return this.FormattableValue.ToString();
        }

        #region IConvertible Members

        public virtual string ToString(IFormatProvider provider)
        {
            string Name = this.Owner.GetName(this.NameIndex);
            if (Name != null)
            {
                return Name;
            }
            return this.ConvertibleValue.ToString(provider);
        }

        #endregion

        #region IFormattable Members

        public virtual string ToString(string format, IFormatProvider provider)
        {
            string Name = this.Owner.GetName(this.NameIndex);
            if (Name != null)
            {
                return Name;
            }
            return this.FormattableValue.ToString(format, provider);
        }
        #endregion

        /// <summary>
        /// Every conversion goes straight to the wrapped value, so the name never affects numeric
        /// conversions.
        /// </summary>
        public TypeCode GetTypeCode()
        {
            return this.ConvertibleValue.GetTypeCode();
        }

        public bool ToBoolean(IFormatProvider provider)
        {
            return this.ConvertibleValue.ToBoolean(provider);
        }

        public byte ToByte(IFormatProvider provider)
        {
            return this.ConvertibleValue.ToByte(provider);
        }

        public char ToChar(IFormatProvider provider)
        {
            return this.ConvertibleValue.ToChar(provider);
        }

        public DateTime ToDateTime(IFormatProvider provider)
        {
            return this.ConvertibleValue.ToDateTime(provider);
        }

        public decimal ToDecimal(IFormatProvider provider)
        {
            return this.ConvertibleValue.ToDecimal(provider);
        }

        public double ToDouble(IFormatProvider provider)
        {
            return this.ConvertibleValue.ToDouble(provider);
        }

        public short ToInt16(IFormatProvider provider)
        {
            return this.ConvertibleValue.ToInt16(provider);
        }

        public int ToInt32(IFormatProvider provider)
        {
            return this.ConvertibleValue.ToInt32(provider);
        }

        public long ToInt64(IFormatProvider provider)
        {
            return this.ConvertibleValue.ToInt64(provider);
        }

        public sbyte ToSByte(IFormatProvider provider)
        {
            return this.ConvertibleValue.ToSByte(provider);
        }

        public float ToSingle(IFormatProvider provider)
        {
            return this.ConvertibleValue.ToSingle(provider);
        }

        public object ToType(Type conversionType, IFormatProvider provider)
        {
            return this.ConvertibleValue.ToType(conversionType, provider);
        }

        public ushort ToUInt16(IFormatProvider provider)
        {
            return this.ConvertibleValue.ToUInt16(provider);
        }

        public uint ToUInt32(IFormatProvider provider)
        {
            return this.ConvertibleValue.ToUInt32(provider);
        }

        public ulong ToUInt64(IFormatProvider provider)
        {
            return this.ConvertibleValue.ToUInt64(provider);
        }
    }

    /// <summary>
    /// The string forms are overridden to list the parts, so the name index passed to the base is
    /// not used for text; conversions still come from the wrapped O.
    /// </summary>
    internal class BitfieldObject : EnumBitfieldConvertibleFormattableObject
    {
        private IConvertible Simple;
        private uint NoMembers;
        private List<BitfieldObjectMember> Members;

        /// <summary>
        /// Extracts a member as (Value &amp; Mask) &gt;&gt; Offset. A one-bit member acts as a
        /// flag: it is left out when clear and shown by name only when set. A wider member carries
        /// a value from its enum descriptor or the raw number, even when that is 0. A member is
        /// kept only if the owner has a name for its mask or it carries a value, so a set flag
        /// without a name is dropped. Example: Value 0x35, Mask 0x30, Offset 4 gives 3.
        /// </summary>
        void AddMember(BitfieldDescriptorMember M, UInt32 Value)
        {
            int NameIndex = -1;
            IConvertible EnumValue = null;
            uint MemberValue = (Value & M.Mask) >> M.Offset;
            if (M.Width == 1)
            {
                if (MemberValue == 0)
                {
                    return;
                }
            }
            else if(M.EnumDesc != null)
            {
                EnumValue = M.EnumDesc.GetObject(MemberValue) as IConvertible;
            }
            else
            {
                EnumValue = MemberValue as IConvertible;
            }
            NameIndex = M.Owner.GetNameIndex((int)M.Mask);
            if (NameIndex != -1 || EnumValue != null)
            {
                if (Members == null)
                {
                    Members = new List<BitfieldObjectMember>();
                }
                Members.Add(new BitfieldObjectMember(M, NameIndex, EnumValue));
            }
        }
        public BitfieldObject(BitfieldDescriptor Owner, object O, int NameIndex, uint Value)
            :base(Owner, O, NameIndex)
        {
            // Bits outside AllMask are kept for the Rest part; the simple part is turned into an
            // object through the owner only when some of its bits are set.
            NoMembers = Value & (~Owner.AllMask);
            uint SimplePart = Value & Owner.SimpleMask;
            if (SimplePart != 0)
            {
                Simple = Owner.GetBaseObject(SimplePart) as IConvertible;
            }
            foreach (BitfieldDescriptorMember m in Owner.Members)
            {
                this.AddMember(m, Value);
            }
        }
        /// <summary>
        /// Joins the simple part, then the members in descriptor order, then "Rest(hex)" for
        /// leftover bits, separated by ", ". For example, leftover bits 0x100 add "Rest(100)"; the
        /// result is empty when no part applies.
        /// </summary>
        private string Format(IFormatProvider provider)
        {
            bool Comma = false;
            StringBuilder s = new StringBuilder();
            if (this.Simple != null)
            {
                s.Append(this.Simple.ToString(provider));
                Comma = true;
            }
            if (Members != null)
            {
                foreach (BitfieldObjectMember m in this.Members)
                {
                    if (Comma)
                    {
                        s.Append(", ");
                    }
                    s.Append(m.ToString(provider));
                    Comma = true;
                }
            }
            if (NoMembers != 0)
            {
                if (Comma)
                {
                    s.Append(", ");
                }
                s.AppendFormat(provider, "Rest({0:x})", NoMembers);
                Comma = true;
            }
            return s.ToString();
        }


        public override string ToString()
        {
            return this.Format(null);
        }

        #region IConvertible Members
        public override string ToString(IFormatProvider provider)
        {
            return Format(provider);
        }

        #endregion
        #region IFormattable Members

        /// <summary>
        /// The format string is ignored; only the provider reaches the parts.
        /// </summary>
        public override string ToString(string format, IFormatProvider provider)
        {
            return Format(provider);
        }

        #endregion
    }
}
