/*
 * Sends a ZPL string, encoded as UTF-8, to the printer chosen by the static PrinterType and
 * PrinterName, both of which must be set before PrintCommand is called. Depending on the type,
 * PrinterName is read as a device path, a serial port name, a host name or a print queue name.
 */
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using System.Text;
using ValroZo.PrintEnum;

namespace ValroZo.Helper
{
    /// <summary>
    /// 把 ZPL 指令原样发给斑马打印机：并口、串口、驱动打印队列或网络 9100 端口
    /// </summary>
    public static class ZebraPrintHelper
    {
        public static DeviceType PrinterType { get; set; }
        public static string PrinterName { get; set; }

        public static void PrintCommand(string zpl)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(zpl);
            switch (PrinterType)
            {
                case DeviceType.LPT:
                    // PrinterName is written to as a file path, such as a parallel port device.
                    File.WriteAllBytes(PrinterName, bytes);
                    break;
                case DeviceType.COM:
                    // Default port settings are used, and disposing the port closes it after the
                    // write.
                    using (SerialPort port = new SerialPort(PrinterName))
                    {
                        port.Open();
                        port.Write(bytes, 0, bytes.Length);
                    }
                    break;
                case DeviceType.TCP:
                    using (TcpClient client = new TcpClient(PrinterName, 9100))
                        client.GetStream().Write(bytes, 0, bytes.Length);
                    break;
                default:
                    // Any other type pipes the bytes to lp's standard input with the raw option
                    // and waits for lp to exit.
                    ProcessStartInfo info = new ProcessStartInfo("lp", "-d \"" + PrinterName + "\" -o raw");
                    info.UseShellExecute = false;
                    info.RedirectStandardInput = true;
                    using (Process lp = Process.Start(info))
                    {
                        lp.StandardInput.BaseStream.Write(bytes, 0, bytes.Length);
                        lp.StandardInput.Close();
                        lp.WaitForExit();
                    }
                    break;
            }
        }
    }
}
