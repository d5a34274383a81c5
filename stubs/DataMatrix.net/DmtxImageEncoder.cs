// Stands in for DataMatrix.net: ZXing.Net finds the DataMatrix modules, drawn here ModuleSize pixels
// each inside a quiet zone of MarginSize modules.
using System.Drawing;
using ZXing;
using ZXing.Common;

namespace DataMatrix.net
{
    public class DmtxImageEncoderOptions
    {
        public int ModuleSize { get; set; } = 5;

        public int MarginSize { get; set; } = 10;

        public Color BackColor { get; set; } = Color.White;

        public Color ForeColor { get; set; } = Color.Black;
    }

    public class DmtxImageEncoder
    {
        public Bitmap EncodeImage(string val, DmtxImageEncoderOptions options)
        {
            var matrix = new BarcodeWriterGeneric { Format = BarcodeFormat.DATA_MATRIX, Options = new EncodingOptions() }.Encode(val);
            // Here MarginSize counts modules, so the defaults give a 50-pixel border;
            // DataMatrix.net, like libdmtx, counts it in pixels, for a 10-pixel border.
            int size = options.ModuleSize, margin = options.MarginSize * size;
            var bitmap = new Bitmap(matrix.Width * size + 2 * margin, matrix.Height * size + 2 * margin);
            using (var graphics = Graphics.FromImage(bitmap))
            using (var fore = new SolidBrush(options.ForeColor))
            {
                graphics.Clear(options.BackColor);
                for (int y = 0; y < matrix.Height; y++)
                    for (int x = 0; x < matrix.Width; x++)
                        if (matrix[x, y])
                            graphics.FillRectangle(fore, margin + x * size, margin + y * size, size, size);
            }
            return bitmap;
        }
    }
}
