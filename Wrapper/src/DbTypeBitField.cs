/*
 * Unpacks an integer field of 1, 2, 4 or 8 bytes into one row column per item of a bit-field
 * definition looked up in the scheme, and packs those columns back into the integer. Each item
 * takes NumBits bits starting at Lsb. Items linked to an enum appear as the enum's name string,
 * and the others appear as bool, byte, ushort, uint or ulong by width. Deserialize, Parse and
 * SetDefault all unpack through SetFields, while Serialize and ToString pack through GetValue.
 * Both walk m_Bf.Items in the same order as the columns laid out from m_StartIndex.
 */
using System.IO;
using System.Data;
using System;

namespace Wrapper
{
    public class DbTypeBitField : DbBasicType
    {
        /// <summary>
        /// Bit-field definition found in the scheme by the column's FormatParam.
        /// </summary>
        public DbBitField m_Bf;
        /// <summary>
        /// Indexed by item position. It is allocated only once some item has an enum, and entries
        /// for non-enum items stay null.
        /// </summary>
        public DbEnum[] m_Enums;

        public DbTypeBitField(DbDataTable table, DbColumn column) : base(column)
        {
            if (!table.m_DbScheme.BitFieldsIds.TryGetValue((uint)column.FormatParam, out m_Bf))
            {
                DbExc.Throw("Bitfiled '{0}' not found. Table {1}.", column.FormatParam, table.TableName);
            }
            // The range starts empty, and each item below widens it by one column.
            m_StartIndex = table.Columns.Count;
            m_EndIndex = m_StartIndex;
            int bfIndex = 0;
            foreach (DbBitFieldItem item in m_Bf.Items)
            {
                // Column names are the column name, an underscore and the item name, and a clash
                // with an existing column is reported.
                string name = column.Name + "_" + item.Name;
                if (table.Columns.IndexOf(name) >= 0)
                {
                    DbExc.Throw("Bitfiled item already defined. Bitfield:'{0}.{1}'", table.TableName, name);
                }
                if (item.Enum != 0)
                {
                    table.Columns.Add(new DbDataColumn(this, name, typeof(string)));
                    if (m_Enums == null)
                        m_Enums = new DbEnum[m_Bf.Items.Count];
                    if (!table.m_DbScheme.EnumsIds.TryGetValue(item.Enum, out m_Enums[bfIndex]))
                    {
                        DbExc.Throw("Enum '{0}' not found. Table {1}.", column.FormatParam, table.TableName);
                    }
                }
                else
                {
                    // The column type is the narrowest that fits. For example, 1 bit gives bool, 3
                    // bits give byte and 12 bits give ushort.
                    if (item.NumBits == 1)
                    {
                        table.Columns.Add(new DbDataColumn(this, name, typeof(bool)));
                    }
                    else if (item.NumBits <= 8)
                    {
                        table.Columns.Add(new DbDataColumn(this, name, typeof(byte)));
                    }
                    else if (item.NumBits <= 16)
                    {
                        table.Columns.Add(new DbDataColumn(this, name, typeof(ushort)));
                    }
                    else if (item.NumBits <= 32)
                    {
                        table.Columns.Add(new DbDataColumn(this, name, typeof(uint)));
                    }
                    else if (item.NumBits <= 64)
                    {
                        table.Columns.Add(new DbDataColumn(this, name, typeof(ulong)));
                    }
                    else
                    {
                        DbExc.Throw("Invalid bitfiled item length. Bitfield:'{0}.{1}' bits:{2}", table.TableName, name, item.NumBits);
                    }
                }
                m_EndIndex++;
                bfIndex++;
            }
            Init(table);
        }

        /// <summary>
        /// Writes each item's slice of bf into its own column, in item order starting at
        /// m_StartIndex.
        /// </summary>
        public void SetFields(DataRow row, ulong bf)
        {
            int index = m_StartIndex;
            foreach (DbBitFieldItem item in m_Bf.Items)
            {
                // Shift the item down and mask it to its width. For bf 0xB4, Lsb 2 and NumBits 3,
                // this gives 0x2D & 7 = 5. A 64-bit item uses the all-ones mask because C# takes a
                // ulong shift count mod 64, so 1UL << 64 would give 1 and a zero mask.
                UInt64 val = bf >> item.Lsb;
                val &= item.NumBits >= 64 ? UInt64.MaxValue : (1UL << item.NumBits) - 1;
                // index - m_StartIndex is the item's position, which matches the m_Enums slots.
                if (m_Enums != null && m_Enums[index - m_StartIndex] != null)
                {
                    DbEnum en = m_Enums[index - m_StartIndex];
                    string enumName = en.GetName((int)val);
                    // A value with no enum name is stored as the string "__invalid" rather than as
                    // a number.
                    if (enumName != null)
                        row[index] = enumName;
                    else
                        row[index] = "__invalid";
                }
                else
                {
                    if (item.NumBits == 1)
                    {
                        row[index] = val != 0 ? true : false;
                    }
                    else if (item.NumBits <= 8)
                    {
                        row[index] = (byte)val;
                    }
                    else if (item.NumBits <= 16)
                    {
                        row[index] = (ushort)val;
                    }
                    else if (item.NumBits <= 32)
                    {
                        row[index] = (UInt32)val;
                    }
                    else if (item.NumBits <= 64)
                    {
                        row[index] = (UInt64)val;
                    }
                }
                index++;
            }
        }

        /// <summary>
        /// Rebuilds the packed integer by masking each item's column value to NumBits and OR-ing it
        /// in at Lsb.
        /// </summary>
        public ulong GetValue(DataRow row)
        {
            ulong ret = 0;
            ulong val = 0;
            int index = m_StartIndex;
            foreach (DbBitFieldItem item in m_Bf.Items)
            {
                // A null or DBNull column adds no bits, so that item reads back as 0.
                if (row[index] == null || row[index].GetType() == typeof(System.DBNull))
                {
                    index++;
                    continue;
                }
                if (m_Enums != null && m_Enums[index - m_StartIndex] != null)
                {
                    DbEnum en = m_Enums[index - m_StartIndex];
                    int enumVal = 0;
                    // An unknown enum name falls back to the enum's first item value, or stays 0
                    // if the enum has no items.
                    if (!en.GetValue(row[index].ToString(), out enumVal))
                        if (en.Items.Count > 0)
                            enumVal = en.Items[0].Value;
                    val = (ulong)enumVal;
                }
                else
                {
                    if (item.NumBits == 1)
                    {
                        // These unboxing casts need the stored object to be exactly the type the
                        // constructor chose for the column.
                        val = (bool)row[index] == true ? (ulong)1 : (ulong)0;
                    }
                    else if (item.NumBits <= 8)
                    {
                        val = (byte)row[index];
                    }
                    else if (item.NumBits <= 16)
                    {
                        val = (ushort)row[index];
                    }
                    else if (item.NumBits <= 32)
                    {
                        val = (UInt32)row[index];
                    }
                    else if (item.NumBits <= 64)
                    {
                        val = (UInt64)row[index];
                    }
                    else
                    {
                        val = 0;
                    }
                }
                index++;
                // The mask keeps an item from spilling into its neighbours. For example, 9 stored
                // in a 3-bit item becomes 9 & 7 = 1.
                val = val & (item.NumBits >= 64 ? UInt64.MaxValue : (1UL << item.NumBits) - 1);
                ret |= val << item.Lsb;
            }
            return ret;
        }

        public override void Deserialize(BinaryReader reader, DataRow row, int offset, bool map)
        {
            if (!map)
                reader.BaseStream.Position = m_DbColumn.Offset + offset;
            UInt64 value = 0;

            // Sizes other than 1, 2, 4 or 8 read nothing and unpack a value of 0.
            switch (m_DbColumn.Size)
            {
                case 1:
                    value = reader.ReadByte();
                    break;
                case 2:
                    value = reader.ReadUInt16();
                    break;
                case 4:
                    value = reader.ReadUInt32();
                    break;
                case 8:
                    value = reader.ReadUInt64();
                    break;
            }
            SetFields(row, value);
        }

        public override void Serialize(BinaryWriter writer, DataRow row, int offset, bool map)
        {
            ulong value = GetValue(row);
            if (!map)
                writer.BaseStream.Position = m_DbColumn.Offset + offset;
            // The cast drops bits above the field size, and other sizes write nothing.
            switch (m_DbColumn.Size)
            {
                case 1:
                    writer.Write((byte)value);
                    break;
                case 2:
                    writer.Write((ushort)value);
                    break;
                case 4:
                    writer.Write((UInt32)value);
                    break;
                case 8:
                    writer.Write((UInt64)value);
                    break;
            }
        }
        public override bool Parse(DataRow row, string s)
        {
            try
            {
                // The text form is bare hex with no 0x prefix, matching the "X" format of
                // ToString. For example, "B4" parses to 180.
                ulong bf = UInt64.Parse(s, System.Globalization.NumberStyles.AllowHexSpecifier);
                SetFields(row, bf);
            }
            catch
            {
                // Bad or overflowing hex returns false before SetFields runs, so the row is
                // unchanged.
                return false;
            }
            return true;
        }
        public override string ToString(DataRow row)
        {
            return GetValue(row).ToString("X");
        }
        public override void SetDefault(DataRow row)
        {
            // The default is the column's integer default, unpacked like any stored value.
            SetFields(row, (ulong)m_DbColumn.DefaultInt);
        }
    }
}
