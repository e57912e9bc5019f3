using System;
using System.Drawing;
using System.Drawing.Text;

namespace ValroZo
{
    /// <summary>
    /// Builds ZPL II command text for one label. Chinese text is not sent as text: it is drawn to a
    /// black-on-white bitmap and sent as a ^GFA graphic, so the printer needs no CJK font.
    /// </summary>
    public class ZplPrintControl
    {
        /// <summary>
        /// Starts a label. "I" (or anything starting with I, e.g. "Inverted") prints the label
        /// upside down with ^POI; any other value prints normally with ^PON.
        /// </summary>
        public string ZPL_Start(string printDirection)
        {
            var inverted = (printDirection ?? "").Trim().StartsWith("I", StringComparison.OrdinalIgnoreCase);
            return "^XA" + (inverted ? "^POI" : "^PON");
        }

        /// <summary>Label width (^PW) and length (^LL) in dots.</summary>
        public string ZPL_SetLabel(int width, int height)
        {
            return "^PW" + width + "^LL" + height;
        }

        /// <summary>
        /// Draws text at (x, y) as a ^GFA graphic. height is the font size in pixels; width 0 keeps
        /// the text's natural width, otherwise the bitmap is cut or padded to width.
        /// </summary>
        public string ZPL_DrawCHText(string text, string fontName, int x, int y, int orient, int height, int width, int bold, int italic)
        {
            if (string.IsNullOrEmpty(text)) return "";
            var style = (bold != 0 ? FontStyle.Bold : FontStyle.Regular) | (italic != 0 ? FontStyle.Italic : FontStyle.Regular);
            using (var font = new Font(fontName, Math.Max(1, height), style, GraphicsUnit.Pixel))
            {
                SizeF size;
                using (var probe = new Bitmap(1, 1))
                using (var g = Graphics.FromImage(probe))
                    size = g.MeasureString(text, font, PointF.Empty, StringFormat.GenericTypographic);
                var w = width > 0 ? width : Math.Max(1, (int)Math.Ceiling(size.Width));
                var h = Math.Max(1, (int)Math.Ceiling(Math.Max(size.Height, font.GetHeight())));
                using (var bmp = new Bitmap(w, h))
                {
                    using (var g = Graphics.FromImage(bmp))
                    {
                        g.Clear(Color.White);
                        g.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
                        g.DrawString(text, font, Brushes.Black, 0, 0, StringFormat.GenericTypographic);
                    }
                    var hex = SignInResultControl.ConvertImageToCode(bmp).Replace("\r", "").Replace("\n", "");
                    var bytesPerRow = (bmp.Width + 7) / 8;
                    var total = bytesPerRow * bmp.Height;
                    return "^FO" + x + "," + y + "^GFA," + total + "," + total + "," + bytesPerRow + "," + hex + "^FS";
                }
            }
        }

        /// <summary>
        /// QR code at (x, y). ^BQ knows only model 1 and 2: model 1 stays 1, anything else (the
        /// caller passes 3) becomes model 2. The magnification is the dot size of one module,
        /// width / 25 (a small QR code is about 25 modules wide), kept within 1..10.
        /// </summary>
        public string ZPL_DrawQRCode(int x, int y, int width, int model, string text)
        {
            var magnification = Math.Max(1, Math.Min(10, width / 25));
            return "^FO" + x + "," + y + "^BQN," + (model == 1 ? 1 : 2) + "," + magnification + "^FDMA," + text + "^FS";
        }

        /// <summary>Ends the label.</summary>
        public string ZPL_End()
        {
            return "^XZ";
        }
    }
}
