/*
 * Shows and edits a grid column that holds a MAC address as a byte array, using only its first six
 * bytes. Get formats the cell with GetMacAddress, and BeginEdit puts colon-separated hex text into
 * the grid's text box. EndEdit parses that text back with ParseMacAddress and stores a new
 * six-byte array in the row.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace CommonUtils
{
    public class FastDataGridMacAddr : FastDataGridItem
    {
        public override String Get(DataRow row, Boolean edit)
        {
            if (ColumnPos != -1)
            {
                byte[] ip = row[ColumnPos] as byte[];
                return GetMacAddress(ip);
            }

            return "__invalid";
        }

        public static String GetMacAddress(byte[] addr)
        {
            // Arrays shorter than six bytes cannot hold a full address, so they are shown as
            // "__invalid".
            if (addr == null || addr.Length < 6)
                return "__invalid";

            return HexTextBox.ByteArrayToStrHex(addr, 6, ':');
        }

        public static byte[] ParseMacAddress(String text)
        {
            byte[] addr = new byte[6];

            String[] parts = text.Split(':');
            int len = parts.Length;
            if (len > 6)
                len = 6;

            // Each part is parsed as hex, and parts past the sixth are ignored. A missing or
            // unparseable part is caught and becomes zero, so "0a:1b" yields 0x0A, 0x1B, 0, 0, 0,
            // 0.
            for (int i = 0; i < 6; i++)
            {
                try
                {
                    addr[i] = (byte)int.Parse(parts[i].Trim(), System.Globalization.NumberStyles.HexNumber);
                }
                catch (Exception)
                {
                    addr[i] = 0;
                }
            }

            return addr;
        }

        public override void EndEdit(DataRow row)
        {
            if (Grid == null)
                return;
            if (ColumnPos == -1)
                return;

            TextBox textBox = Grid.GetTextBox();

            byte[] addr = ParseMacAddress(textBox.Text);

            row[ColumnPos] = addr;
            EditDone(addr, row);
        }

        public override bool BeginEdit(DataRow row)
        {
            if (Grid == null)
                return false;
            if (ColumnPos == -1)
                return false;

            byte[] addr = row[ColumnPos] as byte[];
            // When HexTextBox.IsNullOrEmpty rejects the value, the editor opens on an all-zero
            // address.
            String text = HexTextBox.IsNullOrEmpty(addr, 6) ? "00:00:00:00:00:00" :
                HexTextBox.ByteArrayToStrHex(addr, 6, ':');
            
            Grid.SetTextBox(text);

            return true;
        }
    }
}
