// Plain stand-in for the UHF RFID reader DLL (outside device driver): not the real thing. The
// tags in the reader's field are lines of hex EPCs in the text file named by VALROZO_UHF_TAGS.
using System;
using System.IO;
using System.Linq;

namespace ReaderB
{
    public static class StaticClassReaderB
    {
        const int NoReader = 0x30, NoTag = 0xFB;

        static string TagFile()
        {
            var f = Environment.GetEnvironmentVariable("VALROZO_UHF_TAGS");
            if (string.IsNullOrEmpty(f)) return null;
            var dir = Path.GetDirectoryName(Path.GetFullPath(f));
            return Directory.Exists(dir) ? f : null;
        }

        static string[] Tags(string f)
        {
            return File.Exists(f) ? File.ReadAllLines(f).Select(l => l.Trim()).Where(l => l.Length > 0).ToArray() : new string[0];
        }

        public static int OpenComPort(int Port, ref byte ComAddr, byte Baud, ref int FrmHandle)
        {
            if (TagFile() == null) return NoReader;
            FrmHandle = Port;
            return 0;
        }

        /// <summary>
        /// Here Port is ignored and 0 is always returned, unlike the device library, which closes
        /// that port.
        /// </summary>
        public static int CloseSpecComPort(int Port) { return 0; }

        public static int Inventory_G2(ref byte ComAdr, byte AdrTID, byte LenTID, byte TIDFlag, byte[] EPClenandEPC,
            ref int Totallen, ref int CardNum, int FrmHandle)
        {
            Totallen = 0; CardNum = 0;
            var f = TagFile();
            if (f == null) return NoReader;
            try
            {
                foreach (var t in Tags(f))
                {
                    var b = new byte[t.Length / 2];
                    for (int i = 0; i < b.Length; i++) b[i] = Convert.ToByte(t.Substring(i * 2, 2), 16);
                    if (Totallen + b.Length + 1 > EPClenandEPC.Length) break;
                    EPClenandEPC[Totallen] = (byte)b.Length;
                    b.CopyTo(EPClenandEPC, Totallen + 1);
                    Totallen += b.Length + 1;
                    CardNum++;
                }
            }
            catch (Exception) { Totallen = 0; CardNum = 0; return NoReader; }
            return CardNum > 0 ? 1 : NoTag;
        }

        public static int WriteEPC_G2(ref byte ComAdr, byte[] Password, byte[] WriteEPC, byte WriteEPClen,
            ref int errorcode, int FrmHandle)
        {
            var f = TagFile();
            if (f == null || WriteEPC == null) return NoReader;
            int n = Math.Min(WriteEPClen, WriteEPC.Length);
            var hex = BitConverter.ToString(WriteEPC, 0, n).Replace("-", "");
            var tags = Tags(f);
            if (tags.Length == 0) tags = new[] { hex }; else tags[0] = hex;
            File.WriteAllLines(f, tags);
            errorcode = 0;
            return 0;
        }
    }
}
