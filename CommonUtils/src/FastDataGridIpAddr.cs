/*
 * Shows and edits a grid column that holds an IPv4 address as a 20-byte array. Byte 0 is 4, bytes
 * 1 to 3 must be zero, and the four octets sit in bytes 4 to 7 in reverse order. Get and the
 * static GetIpAddress turn such an array into dotted text. BeginEdit loads the octets into the
 * grid's IpAddress control, and EndEdit builds a new array from that control and writes it back to
 * the row.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Controls;

namespace CommonUtils
{
    public class FastDataGridIpAddr : FastDataGridItem
    {
        public override string Get(DataRow row, Boolean edit)
        {
            if (ColumnPos != -1)
            {
                byte[] ip = row[ColumnPos] as byte[];
                // A null or non-array cell, any length other than 20, or a non-zero byte 1 to 3
                // falls through to "__invalid".
                if (ip != null && ip.Length == 20 &&
                    ip[1] == 0 && ip[2] == 0 && ip[3] == 0)
                {
                    StringBuilder sb = new StringBuilder(20);

                    byte type = ip[0];
                    if (type == 4)
                    {
                        // Octets are printed from byte 7 down to byte 4, so ip[4]=10, ip[5]=1,
                        // ip[6]=168, ip[7]=192 shows as 192.168.1.10.
                        sb.Append(ip[7]);
                        sb.Append('.');
                        sb.Append(ip[6]);
                        sb.Append('.');
                        sb.Append(ip[5]);
                        sb.Append('.');
                        sb.Append(ip[4]);
                        return sb.ToString();
                    }
                }
            }

            return "__invalid";
        }

        public override void EndEdit(DataRow row)
        {
            if (Grid == null)
                return;
            if (ColumnPos == -1)
                return;

            IpAddress ipAddressControl = Grid.GetIpAddress();
	        // Bytes 8 to 19 stay zero, and only the type byte and the four octets are set.
	        byte[] ip = new byte[20]; 
            byte[] ipInput = ipAddressControl.GetAddressBytes();

            ip[0] = 4;
            // The control's bytes are reversed here to match Get, which reads byte 7 first.
            ip[4] = ipInput[3];
            ip[5] = ipInput[2];
            ip[6] = ipInput[1];
            ip[7] = ipInput[0];

            row[ColumnPos] = ip;
            base.EditDone(ip, row);
        }

        public override bool BeginEdit(DataRow row)
        {
            if (Grid == null)
                return false;
            if (ColumnPos == -1)
                return false;

            IpAddress ipAddressControl = Grid.GetIpAddress();

            byte[] ip = new byte[4];
            byte[] ipAddress = row[ColumnPos] as byte[];

            // A missing or shorter value leaves all four bytes zero, so the control opens at
            // 0.0.0.0. The type byte is not checked here.
            if (ipAddress != null && ipAddress.Length >= 8)
            {
                ip[0] = ipAddress[7];
                ip[1] = ipAddress[6];
                ip[2] = ipAddress[5];
                ip[3] = ipAddress[4];
            }

            ipAddressControl.SetAddressBytes(ip);

            Grid.SetIpAddress();

            return true;
        }

        public static String GetIpAddress(byte[] addr)
        {
            if (addr != null && addr.Length == 20 &&
                addr[1] == 0 && addr[2] == 0 && addr[3] == 0) // Make sure bytes 1 to 3 are zero
            {
                StringBuilder sb = new StringBuilder(20);

                byte type = addr[0];
                if (type == 4)
                {
                    sb.Append(addr[7]);
                    sb.Append('.');
                    sb.Append(addr[6]);
                    sb.Append('.');
                    sb.Append(addr[5]);
                    sb.Append('.');
                    sb.Append(addr[4]);

                    return sb.ToString();
                }

                return sb.ToString();
            }

            return "__invalid";
        }
    }

}
