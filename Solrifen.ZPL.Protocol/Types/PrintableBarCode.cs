/*
 * Holds one barcode on a label and converts it between four forms: constructor parameters, a
 * dynamic object shaped like the transfer object, XML, and ZPL text. ToZPLCommand first resolves
 * the printed text through GetText, which uses either the fixed Text or a CustomData lookup keyed
 * by Custom. It then emits a comment, the field origin, type-specific barcode setup and
 * hex-encoded field data. ToXml writes one child element per property, and FromXml reads those
 * same element names back, matching enum names case-insensitively. Only Code128 and DataMatrix get
 * type-specific settings: BarWidth and CodeHeight for Code128, Size for DataMatrix.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using Solrifen.ZPL.Protocol.Interfaces;
using Solrifen.ZPL.Protocol.Enums;
using Solrifen.ZPL.Protocol.ZPL;

namespace Solrifen.ZPL.Protocol.Types
{
    /// <summary>
    /// A barcode to be printed
    /// </summary>
    public class PrintableBarCode : IPrintableItem
    {
        /// <summary>
        /// The type of this IPrintableItem
        /// </summary>
        public PrintableType Type { get { return PrintableType.BarCode; } }

        /// <summary>
        /// X position in dots
        /// </summary>
        public int X { get; set; }

        /// <summary>
        /// Y position in dots
        /// </summary>
        public int Y { get; set; }

        /// <summary>
        /// Use CustomValue instead of the Text?
        /// </summary>
        public bool UseValue { get; set; }

        /// <summary>
        /// CustomValue to be used when UseValue is true
        /// </summary>
        public CustomValue Custom { get; set; }

        /// <summary>
        /// The orientation
        /// </summary>
        public Orientation Orientation { get; set; }

        /// <summary>
        /// The type of barcode
        /// </summary>
        public BarCodeType BarCodeType { get; set; }

        /// <summary>
        /// Text to print
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Size in dots(used in Datamatrix only)
        /// </summary>
        public int Size { get; set; }

        /// <summary>
        /// Bar with(used in Code128 only)
        /// </summary>
        public int BarWidth { get; set; }

        /// <summary>
        /// Height in dots(used in Code128 only)
        /// </summary>
        public int CodeHeight { get; set; }

        /// <summary>
        /// Create a barcode by parameters
        /// </summary>
        /// <param name="x">X position in dots</param>
        /// <param name="y">Y position in dots</param>
        /// <param name="type">Type of the barcode</param>
        /// <param name="text">Text to print</param>
        public PrintableBarCode(int x, int y, BarCodeType type, string text)
        {
            // This constructor leaves Size, BarWidth and CodeHeight at 0, so set them afterwards
            // wherever the chosen barcode type uses them.
            X = x;
            Y = y;
            UseValue = false;
            Custom = CustomValue.None;
            BarCodeType = type;
            Text = text;
            Orientation = Orientation.N;
        }

        /// <summary>
        /// Create a barcode by anonymous object
        /// </summary>
        /// <param name="data">Anonymous object by pattern of PrintableBarcode</param>
        public PrintableBarCode(dynamic data)
        {
            // The dynamic object is read by the names left, top, useValue, textValue, text, rotate
            // and barcodeType, the same names ToTransferObject fills. Convert.ToInt32 accepts
            // either a number or a numeric string.
            X = Convert.ToInt32(data.left);
            Y = Convert.ToInt32(data.top);
            UseValue = false;
            // useValue and textValue are read through ToString, so they may arrive as strings or
            // as typed values; a blank string keeps the default set on the line before.
            string uv = data.useValue.ToString();
            if (!string.IsNullOrWhiteSpace(uv)) UseValue = Convert.ToBoolean(uv);
            Custom = CustomValue.None;
            string cs = data.textValue.ToString();
            if (!string.IsNullOrWhiteSpace(cs))
            {
                // textValue carries the numeric value of the enum, not its name. For example, "3"
                // becomes (CustomValue)3, which reverses ((int)Custom).ToString() in
                // ToTransferObject.
                int cv = Convert.ToInt32(cs);
                Custom = (CustomValue)cv;
            }
            Text = data.text;
            // rotate is cast directly to Orientation, mirroring the (int)Orientation written by
            // ToTransferObject.
            Orientation = (Orientation)data.rotate;
            // The type name is lowercased before matching, so "Code128" as written by
            // ToTransferObject still matches. Any other value leaves BarCodeType at its default
            // and reads none of the size fields.
            string bt = data.barcodeType.ToString().ToLower();
            switch (bt)
            {
                case "code128":
                    BarCodeType = BarCodeType.Code128;
                    BarWidth = Convert.ToInt32(data.barWidth);
                    CodeHeight = Convert.ToInt32(data.codeHeight);
                    break;
                case "datamatrix":
                    BarCodeType = BarCodeType.DataMatrix;
                    // size goes through ToString before conversion, so a numeric value and a
                    // numeric string give the same result.
                    Size = Convert.ToInt32(data.size.ToString());
                    break;
            }
        }
        /// <summary>
        /// Create barcode from XmlNode
        /// </summary>
        /// <param name="node">XmlNode to create from</param>
        public PrintableBarCode(XmlNode node)
        {
            // No defaults are set before loading, so any element missing from node leaves its
            // property at the type default: 0, false, null, or the enum's zero value.
            FromXml(node);
        }

        /// <summary>
        /// Get the text for printing
        /// </summary>
        /// <param name="data">CustomData</param>
        /// <returns>Text</returns>
        private string GetText(CustomData data)
        {
            // The result is Text when UseValue is false; otherwise it is looked up in data by
            // Custom. A missing or blank value produces a visible placeholder string instead of an
            // exception from this method.
            string ret;
            if (UseValue)
            {
                if (data != null)
                {
                    ret = data[Custom];
                    // Doubled braces in the format string are literal braces. For example, Custom
                    // GTIN with a blank entry gives "{Error_GTIN_is_empty}".
                    if (string.IsNullOrWhiteSpace(ret)) ret = string.Format("{{Error_{0}_is_empty}}", Custom);
                }
                else ret = "{Error_data_is_empty}";
            }
            else ret = Text;
            return ret;
        }

        /// <summary>
        /// Convert to ZPL commands
        /// </summary>
        /// <param name="data">CustomData</param>
        /// <returns>ZPL commands</returns>
        public string ToZPLCommand(CustomData data)
        {
            // The command order is fixed. The field origin comes before the barcode setup, the hex
            // indicator comes before the field data, and ^FS closes the field.
            StringBuilder retv = new StringBuilder();
            string text = GetText(data);
            // The resolved text goes into the comment unencoded, while the field data below
            // carries it hex-encoded.
            retv.AppendLine(ZPLCommands.Comment(string.Format("Print the BarCode of type \"{0}\" with text \"{1}\"", BarCodeType, text)));
            retv.AppendLine(ZPLCommands.FieldOrigin(X, Y, 0));
            switch (BarCodeType)
            {
                case BarCodeType.Code128:
                    // BarWidth goes to the field defaults and CodeHeight to the Code128 command;
                    // the remaining arguments are constants.
                    retv.AppendLine(ZPLCommands.BarCodeFieldDefault(BarWidth, 3f, 10));
                    retv.AppendLine(ZPLCommands.Code128BarCode(Orientation, CodeHeight, "Y", "N", "Y", "U"));
                    break;
                case BarCodeType.DataMatrix:
                    // DataMatrix uses only Size from the sizing properties. A type matched by
                    // neither case gets only the origin and field data.
                    retv.AppendLine(ZPLCommands.DataMatrixBarCode(Orientation, Size, 200));
                    break;
            }
            // The text is passed through Utils.StringToHexadecimal, and ^FH with "_" tells the
            // printer to treat that character as the start of hex escapes in the field data.
            retv.AppendLine(ZPLCommands.FieldHexadecimalIndicator("_"));
            // Append rather than AppendLine puts ^FS directly after the data on the same line.
            retv.Append(ZPLCommands.FieldData(Utils.StringToHexadecimal(text)));
            retv.AppendLine("^FS");
            return retv.ToString();
        }

        /// <summary>
        /// Convert to XmlNode
        /// </summary>
        /// <param name="document">XmlDocument</param>
        /// <param name="node">Node parent for XmlNode result</param>
        public void ToXml(XmlDocument document, XmlNode node)
        {
            // The element is named after Type, so it is always "BarCode" for this class.
            XmlNode barCodeObject = document.CreateNode(XmlNodeType.Element, string.Empty, Type.ToString(), string.Empty);

            XmlNode xXmlNode = document.CreateNode(XmlNodeType.Element, string.Empty, "X", string.Empty);
            xXmlNode.InnerText = X.ToString();
            barCodeObject.AppendChild(xXmlNode);

            XmlNode yXmlNode = document.CreateNode(XmlNodeType.Element, string.Empty, "Y", string.Empty);
            yXmlNode.InnerText = Y.ToString();
            barCodeObject.AppendChild(yXmlNode);

            XmlNode useValueXmlNode = document.CreateNode(XmlNodeType.Element, string.Empty, "UseValue", string.Empty);
            // bool.ToString writes "True" or "False", which Convert.ToBoolean in FromXml reads
            // back.
            useValueXmlNode.InnerText = UseValue.ToString();
            barCodeObject.AppendChild(useValueXmlNode);

            XmlNode customXmlNode = document.CreateNode(XmlNodeType.Element, string.Empty, "Custom", string.Empty);
            // The enum name is written, for example "GTIN". FromXml matches it lowercased against
            // its known names.
            customXmlNode.InnerText = Custom.ToString();
            barCodeObject.AppendChild(customXmlNode);

            XmlNode orientationXmlNode = document.CreateNode(XmlNodeType.Element, string.Empty, "Orientation", string.Empty);
            orientationXmlNode.InnerText = Orientation.ToString();
            barCodeObject.AppendChild(orientationXmlNode);

            XmlNode barCodeTypeXmlNode = document.CreateNode(XmlNodeType.Element, string.Empty, "BarCodeType", string.Empty);
            barCodeTypeXmlNode.InnerText = BarCodeType.ToString();
            barCodeObject.AppendChild(barCodeTypeXmlNode);

            XmlNode textXmlNode = document.CreateNode(XmlNodeType.Element, string.Empty, "Text", string.Empty);
            textXmlNode.InnerText = Text;
            barCodeObject.AppendChild(textXmlNode);

            // Size, BarWidth and CodeHeight are all written whatever the barcode type, so a round
            // trip through XML keeps values the current type ignores.
            XmlNode sizeXmlNode = document.CreateNode(XmlNodeType.Element, string.Empty, "Size", string.Empty);
            sizeXmlNode.InnerText = Size.ToString();
            barCodeObject.AppendChild(sizeXmlNode);

            XmlNode barWidthXmlNode = document.CreateNode(XmlNodeType.Element, string.Empty, "BarWidth", string.Empty);
            barWidthXmlNode.InnerText = BarWidth.ToString();
            barCodeObject.AppendChild(barWidthXmlNode);

            XmlNode codeHeightXmlNode = document.CreateNode(XmlNodeType.Element, string.Empty, "CodeHeight", string.Empty);
            codeHeightXmlNode.InnerText = CodeHeight.ToString();
            barCodeObject.AppendChild(codeHeightXmlNode);

            // The new element is attached last. node must belong to document, or AppendChild
            // throws.
            node.AppendChild(barCodeObject);
        }

        /// <summary>
        /// Load properties from XmlNode
        /// </summary>
        /// <param name="node">XmlNode with for loading</param>
        public void FromXml(XmlNode node)
        {
            // A null node leaves every property unchanged.
            if (node != null)
            {
                // The indexer returns the first child element with that name, or null when there
                // is none. Non-numeric text makes Convert.ToInt32 throw FormatException.
                XmlElement retnode = node["X"];
                if (retnode != null) X = Convert.ToInt32(retnode.InnerText);
                retnode = node["Y"];
                if (retnode != null) Y = Convert.ToInt32(retnode.InnerText);
                retnode = node["UseValue"];
                if (retnode != null) UseValue = Convert.ToBoolean(retnode.InnerText);
                retnode = node["Custom"];
                // Text that matches none of the cases leaves Custom unchanged; this is not an
                // error.
                if (retnode != null)
                    switch (retnode.InnerText.ToLower())
                    {
                        case "none":
                            Custom = CustomValue.None;
                            break;
                        case "gtin":
                            Custom = CustomValue.GTIN;
                            break;
                        case "name":
                            Custom = CustomValue.Name;
                            break;
                        case "batch":
                            Custom = CustomValue.Batch;
                            break;
                        case "serialnumber":
                            Custom = CustomValue.SerialNumber;
                            break;
                        case "level":
                            Custom = CustomValue.Level;
                            break;
                        case "tnved":
                            Custom = CustomValue.TNVED;
                            break;
                        case "sscc":
                            Custom = CustomValue.SSCC;
                            break;
                        case "datenow":
                            Custom = CustomValue.DateNow;
                            break;
                    }
                retnode = node["Orientation"];
                if (retnode != null)
                    switch (retnode.InnerText.ToLower())
                    {
                        case "undefined":
                            Orientation = Orientation.Undefined;
                            break;
                        case "n":
                            Orientation = Orientation.N;
                            break;
                        case "r":
                            Orientation = Orientation.R;
                            break;
                        case "i":
                            Orientation = Orientation.I;
                            break;
                        case "b":
                            Orientation = Orientation.B;
                            break;
                    }
                retnode = node["BarCodeType"];
                if (retnode != null)
                    switch (retnode.InnerText.ToLower())
                    {
                        case "code128":
                            BarCodeType = BarCodeType.Code128;
                            break;
                        case "datamatrix":
                            BarCodeType = BarCodeType.DataMatrix;
                            break;
                    }
                retnode = node["Text"];
                if (retnode != null) Text = retnode.InnerText;
                retnode = node["Size"];
                if (retnode != null) Size = Convert.ToInt32(retnode.InnerText);
                retnode = node["BarWidth"];
                if (retnode != null) BarWidth = Convert.ToInt32(retnode.InnerText);
                retnode = node["CodeHeight"];
                if (retnode != null) CodeHeight = Convert.ToInt32(retnode.InnerText);
            }
        }

        /// <summary>
        /// Convert to Transfer object
        /// </summary>
        /// <returns>Transfer object</returns>
        public IPrintableItemTransfer ToTransferObject()
        {
            // type and barcodeType both come from BarCodeType, lowercased and as-is respectively.
            // textValue is the numeric string of Custom, which the dynamic constructor parses
            // back.
            PrintableBarCodeTransfer ret = new PrintableBarCodeTransfer
            {
                type = BarCodeType.ToString().ToLower(),
                useValue = UseValue,
                textValue = ((int)Custom).ToString(),
                left = X,
                top = Y,
                rotate = (int)Orientation,
                text = Text,
                barcodeType = BarCodeType.ToString()
            };
            // Only the sizing fields that the barcode type uses are filled; the others keep the
            // transfer object's defaults.
            if (BarCodeType == BarCodeType.Code128)
                ret.barWidth = BarWidth;
            if (BarCodeType == BarCodeType.Code128)
                ret.codeHeight = CodeHeight;
            if (BarCodeType == BarCodeType.DataMatrix)
                ret.size = Size;
            return ret;
        }
    }
}
