// Stands in for BarcodeLib: draws CODE128 and DATAMATRIX symbols with ZXing.Net's bitmap renderer.
using System.Drawing;
using ZXing;
using ZXing.Common;
using ZXing.Rendering;

namespace BarcodeLib
{
    public enum TYPE { CODE128, DATAMATRIX }

    // ZXing writes the label of a linear code centred under the bars, the only placement offered here.
    public enum AlignmentPositions { CENTER }

    public enum LabelPositions { BOTTOMCENTER }

    public class Barcode
    {
        public bool IncludeLabel { get; set; }

        public AlignmentPositions Alignment { get; set; }

        public LabelPositions LabelPosition { get; set; }

        // Pixels per module; when set it decides the image width instead of Width.
        public int? BarWidth { get; set; }

        public int Width { get; set; } = 300;

        public int Height { get; set; } = 150;

        public Image Encode(TYPE type, string data, Color foreColor, Color backColor)
        {
            var writer = new BarcodeWriter
            {
                Format = type == TYPE.DATAMATRIX ? BarcodeFormat.DATA_MATRIX : BarcodeFormat.CODE_128,
                Options = new EncodingOptions { Width = Width, Height = Height, PureBarcode = !IncludeLabel },
                Renderer = new BitmapRenderer { Foreground = foreColor, Background = backColor }
            };
            if (BarWidth.HasValue && type == TYPE.CODE128)
            {
                writer.Options.Width = 0;
                writer.Options.Width = writer.Encode(data).Width * BarWidth.Value;
            }
            return writer.Write(data);
        }
    }
}
