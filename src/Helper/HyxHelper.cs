/*
 * Static helpers for a coarse network check and for converting between byte arrays and hex text.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;

namespace ValroZo.Helper
{
    public static class HyxHelper
    {
        /// <summary>
        /// 有一个已连接的非回环网卡时为 true
        /// </summary>
        public static bool InternetGetConnectedState()
        {
            try
            {
                // Any interface that is up and is not loopback counts, so this reports a local
                // link rather than real internet reachability.
                return NetworkInterface.GetAllNetworkInterfaces().Any(n =>
                    n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
            }
            catch (NetworkInformationException)
            {
                // If the interfaces cannot be listed, the machine is treated as offline.
                return false;
            }
        }

        /// <summary>
        /// 字节转大写十六进制，无分隔符
        /// </summary>
        public static string ByteArrayToHexString(byte[] data)
        {
            // Each byte gives two characters, e.g. {0x0A, 0xFF} becomes "0AFF".
            StringBuilder sb = new StringBuilder(data.Length * 2);
            foreach (byte b in data)
                sb.Append(b.ToString("X2"));
            return sb.ToString();
        }

        public static byte[] HexStringToByteArray(string s)
        {
            s = s.Replace(" ", "");
            // Spaces are removed first, and halving the length drops an odd trailing character,
            // e.g. "0A F" gives the single byte 0x0A.
            byte[] buffer = new byte[s.Length / 2];
            for (int i = 0; i < buffer.Length; i++)
                buffer[i] = Convert.ToByte(s.Substring(i * 2, 2), 16);
            return buffer;
        }
    }
}
