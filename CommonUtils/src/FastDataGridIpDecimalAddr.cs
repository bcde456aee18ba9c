/*
 * Converts between dotted IPv4 text and a 32-bit address stored as a Decimal cell, with the first
 * octet in the high byte. Get casts the cell to uint and formats it through GetIp(uint), and
 * GetIp(String) does the reverse.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;

namespace CommonUtils
{
    public class FastDataGridIpDecimalAddr : FastDataGridItem
    {
        public override String Get(DataRow row, Boolean edit)
        {
            Decimal addr;

            if (ColumnPos != -1 && row[ColumnPos] is Decimal)
            {
                addr = (Decimal)row[ColumnPos];
                uint addr32 = (uint)addr;

                return GetIp(addr32);
            }

            return "__invalid";
        }

        public static String GetIp(uint iaddr)
        {
            StringBuilder sb = new StringBuilder(20);
            
            // Each octet is masked and shifted down, highest byte first. For example, 3232235786
            // is 0xC0A8010A and prints as 192.168.1.10.
            sb.Append((((iaddr & (uint)0xFF000000) >> 24)).ToString());
            sb.Append('.');
            sb.Append((((iaddr & (uint)0x00FF0000) >> 16)).ToString());
            sb.Append('.');
            sb.Append((((iaddr & (uint)0x0000FF00) >> 8)).ToString());
            sb.Append('.');
            sb.Append((((iaddr & (uint)0x000000FF))).ToString());

            return sb.ToString();
        }

        public static Decimal GetIp(String saddr)
        {
            // Null or empty text, or text without exactly four dot-separated parts, returns -1. A
            // non-numeric part makes uint.Parse throw.
            if (!String.IsNullOrEmpty(saddr))
            {
                String[] parts = saddr.Split('.');
                if (parts.Length == 4)
                {
                    uint p0 = uint.Parse(parts[0]);
                    uint p1 = uint.Parse(parts[1]);
                    uint p2 = uint.Parse(parts[2]);
                    uint p3 = uint.Parse(parts[3]);
                    p0 <<= 24;
                    p1 <<= 16;
                    p2 <<= 8;
                    return (Decimal)(p0 | p1 | p2 | p3);
                }
            }

            return new Decimal(-1);
        }
    }
}
