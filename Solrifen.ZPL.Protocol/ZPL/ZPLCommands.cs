/*
 * Formats single ZPL commands as strings, with no sending and no state. Enum arguments are
 * interpolated by member name, so HostQuery(HostQueryType.ES) gives "~HQES". Many numeric
 * arguments are checked against a range and silently replaced with a default instead of throwing.
 * Converter joins these pieces inside ^XA ... ^XZ formats.
 */
using System.Globalization;
using System.Linq;
using Solrifen.ZPL.Protocol.Enums;

namespace Solrifen.ZPL.Protocol.ZPL
{
    internal class ZPLCommands
    {
        public const string FieldSeparator = "^FS";
        public const string HeadDiagnostic = "~HD";
        public const string CancelAll = "~JA";
        public const string ProgrammablePause = "~PP";
        public const string PrintStart = "~PS";
        public const string StartFormat = "^XA";
        public const string EndFormat = "^XZ";

        /// <summary>
        /// An Undefined orientation becomes N, so ("0", Undefined, 30, 20) gives "^A0N,30,20".
        /// </summary>
        public static string ScalableBitmappedFont(string font, Orientation orientation, int height, int width)
        {
            if (orientation == Orientation.Undefined)
                orientation = Orientation.N;
            return $"^A{font}{orientation},{height},{width}";
        }

        /// <summary>
        /// Follows the same Undefined-to-N rule, with the font placed after height and width.
        /// </summary>
        public static string UseFontNameToCallFont(Orientation orientation, int height, int width, string font)
        {
            if (orientation == Orientation.Undefined)
                orientation = Orientation.N;
            return $"^A@{orientation},{height},{width},{font}";
        }

        public static string ChangeInternationalFontEncoding(int characterSet)
        {
            return $"^CI{characterSet}";
        }

        /// <summary>
        /// Every parameter is written even when empty, so the defaults give "^BCN,0,,,,".
        /// </summary>
        public static string Code128BarCode(Orientation orientation = Orientation.N, int height = 0, string intLine = "", string intLineAbove = "", string checkDigit = "", string mode = "")
        {
            return $"^BC{orientation},{height},{intLine},{intLineAbove},{checkDigit},{mode}";
        }

        public static string Comment(string text)
        {
            // A caret or tilde would end the comment and start a command, so they and control
            // characters are left out of the comment text.
            return $"^FX {new string(text.Where(c => c != '^' && c != '~' && !char.IsControl(c)).ToArray())}";
        }

        /// <summary>
        /// The defaults give "^BXN,10,0".
        /// </summary>
        public static string DataMatrixBarCode(Orientation orientation = Orientation.N, int height = 10, int quality = 0)
        {
            return $"^BX{orientation},{height},{quality}";
        }

        /// <summary>
        /// A width outside 1..10 becomes 1 and a ratio outside 2..3 becomes 3, so (12, 3.5f, 10)
        /// gives "^BY1,3,10".
        /// </summary>
        public static string BarCodeFieldDefault(int width, float widthRatio = 3.0f, int height = 10)
        {
            if (width < 1 || width > 10)
                width = 1;
            if (widthRatio < 2f || widthRatio > 3f)
                widthRatio = 3f;
            // The float is formatted with the invariant culture so the decimal separator is always
            // a dot and does not shift the following parameters.
            return $"^BY{width},{widthRatio.ToString(CultureInfo.InvariantCulture)},{height}";
        }

        public static string DownloadGraphics(string path, int totalBytes, string rowBytes, string data)
        {
            return $"~DG{path},{totalBytes},{rowBytes},{data}";
        }

        /// <summary>
        /// A filename outside 1..12 characters gives an empty string, and a rowSize of 0 leaves its
        /// field empty between commas.
        /// </summary>
        public static string DownloadObjects(FileLocation location, string filename, DownloadedFormat format, ExtensionOfStoredFile extension, int size, int rowSize = 0, string data = "")
        {
            if (filename.Length > 0 && filename.Length <= 12)
            {
                var rs = rowSize == 0 ? "" : $"{rowSize}";
                var res = $"~DY{location}:{filename},{format},{extension},{size},{rs},{data}";
                return res;
            }
            return string.Empty;
        }

        public static string DownloadUnboundedTrueTypeFont(FileLocation location, string filename, string extension, int size = 0, string data = "")
        {
            // Names outside 1..11 characters (the longest FontToPrinterFont gives) yield an empty
            // command; DownloadFont then fails at the existence check.
            if (filename.Length > 0 && filename.Length <= 11)
                return $"~DU{location}:{filename}.{extension},{size},{data}";
            return string.Empty;
        }

        /// <summary>
        /// The "*" defaults give a "*.*" pattern; (E, "ARIAL", "TTF") gives "^IDE:ARIAL.TTF".
        /// </summary>
        public static string ObjectDelete(FileLocation location, string filename = "*", string extension = "*")
        {
            return $"^ID{location}:{filename}.{extension}";
        }

        public static string InitializeFlashMemory(DeviceToInitialize device)
        {
            return $"^JB{device}";
        }

        public static string FontIdentifier(string letter, FileLocation location, string name, string extension)
        {
            return $"^CW{letter},{location}:{name}.{extension}";
        }

        public static string FieldData(string data)
        {
            return $"^FD{data}";
        }

        public static string FieldHexadecimalIndicator(string hexIndicator = "_")
        {
            return $"^FH{hexIndicator}";
        }

        /// <summary>
        /// Each coordinate outside 0..32000 and an alignment outside 0..2 fall back to 0
        /// independently, so (-5, 40000, 3) gives "^FO0,0,0" and (10, 20) gives "^FO10,20,0".
        /// </summary>
        public static string FieldOrigin(int x = 0, int y = 0, int alignment = 0)
        {
            if (x < 0 || x > 32_000)
                x = 0;
            if (y < 0 || y > 32_000)
                y = 0;
            if (alignment < 0 || alignment > 2)
                alignment = 0;
            return $"^FO{x},{y},{alignment}";
        }

        /// <summary>
        /// Uses the same fallbacks as FieldOrigin, for ^FT.
        /// </summary>
        public static string FieldTypeset(int x, int y, int alignment = 0)
        {
            if (x < 0 || x > 32_000)
                x = 0;
            if (y < 0 || y > 32_000)
                y = 0;
            if (alignment < 0 || alignment > 2)
                alignment = 0;
            return $"^FT{x},{y},{alignment}";
        }

        public static string HostQuery(HostQueryType query)
        {
            return $"~HQ{query}";
        }

        /// <summary>
        /// With location E, name ARIAL and the default extension, as in the font check, this gives
        /// "^HWE:ARIAL.*".
        /// </summary>
        public static string HostDirectoryList(FileLocation location, string name = "*", string extension = "*")
        {
            return $"^HW{location}:{name}.{extension}";
        }

        /// <summary>
        /// A value outside -30..30 becomes 0 rather than being capped, so 45 gives "^MD0", not
        /// "^MD30".
        /// </summary>
        public static string MediaDarkness(int darknessModifier)
        {
            if (darknessModifier < -30 || darknessModifier > 30)
                darknessModifier = 0;
            return $"^MD{darknessModifier}";
        }

        public static string MapClear(YesNo clear)
        {
            return $"^MC{clear}";
        }

        public static string MediaType(MediaType mediaType)
        {
            return $"^MT{mediaType}";
        }

        public static string LabelReversePrint(YesNo reverse = YesNo.N)
        {
            return $"^LR{reverse}";
        }

        public static string LabelHome(int x, int y)
        {
            if (x < 0 || x > 32_000)
                x = 0;
            if (y < 0 || y > 32_000)
                y = 0;
            return $"^LH{x},{y}";
        }

        public static string SetDotsPerMillimeter(string n)
        {
            return $"^JM{n}";
        }

        public static string PrintOrientation(Orientation orientation)
        {
            switch (orientation)
            {
            case Orientation.N:
            case Orientation.I:
                break;
            default:
                orientation = Orientation.N;
                break;
            }
            return $"^PO{orientation}";
        }

        public static string PrintingMirrorImageOfLabel(YesNo printMirrorImage)
        {
            return $"^PM{printMirrorImage}";
        }

        /// <summary>
        /// A magnification outside 1..10 becomes 1, so ("R:LOGO.GRF", 0, 11) gives
        /// "^XGR:LOGO.GRF,1,1".
        /// </summary>
        public static string RecallGraphic(string path, int magnificationX = 1, int magnificationY = 1)
        {
            if (magnificationX < 1 || magnificationX > 10)
                magnificationX = 1;
            if (magnificationY < 1 || magnificationY > 10)
                magnificationY = 1;
            return $"^XG{path},{magnificationX},{magnificationY}";
        }

        /// <summary>
        /// The defaults give "^ZZ0,N".
        /// </summary>
        public static string PrinterSleep(int time = 0, YesNo immediate = YesNo.N)
        {
            return $"^ZZ{time},{immediate}";
        }

        public static string PrintWidth(int width)
        {
            return $"^PW{width}";
        }
    }
}
