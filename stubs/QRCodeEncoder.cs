// Plain stand-in for the ThoughtWorks.QRCode encoder (outside library): not the real thing; it
// hands the encoding on to NuGet QRCoder and draws the module matrix into a Bitmap itself.
using System.Drawing;
using System.Text;
using QRCoder;
using ThoughtWorks.QRCode.Codec.Util;

namespace ThoughtWorks.QRCode.Codec
{
    public class QRCodeEncoder
    {
        public enum ENCODE_MODE { ALPHA_NUMERIC, NUMERIC, BYTE }
        public enum ERROR_CORRECTION { L, M, Q, H }

        public int QRCodeScale { get; set; } = 4;
        public ENCODE_MODE QRCodeEncodeMode { get; set; } = ENCODE_MODE.BYTE;
        public ERROR_CORRECTION QRCodeErrorCorrect { get; set; } = ERROR_CORRECTION.M;
        public int QRCodeVersion { get; set; } // 0 = automatic

        public Bitmap Encode(string content, Encoding encoding)
        {
            using (var gen = new QRCodeGenerator())
            using (var data = gen.CreateQrCode(content ?? "", EccMap.ToEcc(QRCodeErrorCorrect),
                encoding is UTF8Encoding, false, QRCodeGenerator.EciMode.Default, QRCodeVersion > 0 ? QRCodeVersion : -1))
            {
                var m = data.ModuleMatrix; // QRCoder already includes a 4-module quiet zone
                int s = QRCodeScale > 0 ? QRCodeScale : 1, n = m.Count;
                var bmp = new Bitmap(n * s, n * s);
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    for (int y = 0; y < n; y++)
                        for (int x = 0; x < n; x++)
                            if (m[y][x]) g.FillRectangle(Brushes.Black, x * s, y * s, s, s);
                }
                return bmp;
            }
        }
    }
}

namespace ThoughtWorks.QRCode.Codec.Util
{
    /// <summary>Maps the encoder's error-correction level onto QRCoder's ECCLevel.</summary>
    public static class EccMap
    {
        public static QRCodeGenerator.ECCLevel ToEcc(QRCodeEncoder.ERROR_CORRECTION e)
        {
            switch (e)
            {
                case QRCodeEncoder.ERROR_CORRECTION.L: return QRCodeGenerator.ECCLevel.L;
                case QRCodeEncoder.ERROR_CORRECTION.Q: return QRCodeGenerator.ECCLevel.Q;
                case QRCodeEncoder.ERROR_CORRECTION.H: return QRCodeGenerator.ECCLevel.H;
                default: return QRCodeGenerator.ECCLevel.M;
            }
        }
    }
}
