/*
 * Models a text element on a ZPL label and converts it between four forms: a dynamic object from
 * an editor, XML for storage, a transfer object sent back to the editor, and a block of ZPL
 * commands for the printer. The dynamic and transfer paths convert the size between points and
 * pixels by 96/72, while XML stores the pixel value unchanged. When UseValue is set, the printed
 * text is looked up in CustomData by the Custom key instead of taken from Text. Failed lookups
 * produce visible placeholder strings rather than exceptions.
 */
using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using System.Xml;
using Solrifen.ZPL.Protocol.ZPL;
using Solrifen.ZPL.Protocol.Enums;
using Solrifen.ZPL.Protocol.Interfaces;

namespace Solrifen.ZPL.Protocol.Types
{
    public class PrintableText : IPrintableItem
    {
        #region Properties

        /// <summary>
        /// Always Text. ToXml uses it as the element name, and ToTransferObject sends it lowercased
        /// as the type.
        /// </summary>
        public PrintableType Type
        {
            get
            {
                return PrintableType.Text;
            }
        }

        public int X { get; set; }

        public int Y { get; set; }

        /// <summary>
        /// When true, GetText ignores Text and reads the value from CustomData under Custom.
        /// </summary>
        public bool UseValue { get; set; }

        public CustomValue Custom { get; set; }

        public Orientation Orientation { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// Held in pixels. ToZPLCommand passes it as both the font height and the font width.
        /// </summary>
        public int Size { get; set; }

        public string Font { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Size is left at 0 here and Font is an empty string, so callers must set Size before
        /// printing.
        /// </summary>
        public PrintableText(int x, int y, string text)
        {
            X = x;
            Y = y;
            UseValue = false;
            Custom = CustomValue.None;
            Text = text;
            Orientation = Orientation.N;
            Font = String.Empty;
        }

        /// <summary>
        /// Reads the members left, top, useValue, textValue, text, size, rotate and font from the
        /// dynamic object.
        /// </summary>
        public PrintableText(dynamic data)
        {
            X = Convert.ToInt32(data.left);
            Y = Convert.ToInt32(data.top);
            UseValue = false;
            // A blank or whitespace useValue keeps the default false. Any other text must parse as
            // a boolean ("true"/"false" in any case), or Convert.ToBoolean throws FormatException.
            string stringValue = data.useValue.ToString();
            if (!String.IsNullOrWhiteSpace(stringValue))
            {
                UseValue = (Convert.ToBoolean(stringValue));
            }
            Custom = CustomValue.None;
            // textValue carries the numeric value of CustomValue as a string. The cast does not
            // check that the number is a defined member.
            stringValue = data.textValue.ToString();
            if (!String.IsNullOrWhiteSpace(stringValue))
            {
                int intValue = Convert.ToInt32(stringValue);
                Custom = (CustomValue)intValue;
            }
            Text = data.text;
            // The editor sends points such as "12pt". The "pt" is stripped and the value becomes
            // pixels: 12 * 96 / 72 = 16. Integer division truncates, so "10pt" gives 960 / 72 =
            // 13.
            Size = Convert.ToInt32(((string)data.size.ToString()).Replace("pt", String.Empty)) * 96 / 72;
            // rotate is cast straight to the enum by its number, matching the int that
            // ToTransferObject writes back.
            Orientation = (Orientation)data.rotate;
            Font = (string)data.font;
        }

        /// <summary>
        /// If node is null, every property keeps its type default, including null Text and Font.
        /// </summary>
        public PrintableText(XmlNode node)
        {
            this.FromXml(node);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// For example, with UseValue true, Custom = Batch and an empty batch value, the result is
        /// "{Error_Batch_is_empty}". The doubled braces in the interpolation produce literal
        /// braces.
        /// </summary>
        private string GetText(CustomData data)
        {
            string result;
            if (UseValue)
            {
                if (data != null)
                {
                    result = data[Custom];
                    if (String.IsNullOrWhiteSpace(result))
                    {
                        result = $"{{Error_{Custom}_is_empty}}";
                    }
                }
                else
                {
                    result = "{Error_data_is_empty}";
                }
            }
            else
            {
                result = Text;
            }
            return result;
        }

        public string ToZPLCommand(CustomData data)
        {
            StringBuilder sb = new StringBuilder();
            // Computed once so that the comment line and the field data show the same text.
            string data_value = GetText(data);
            sb.AppendLine(ZPLCommands.Comment($"Print the item with text \"{data_value}\""));
            sb.AppendLine(ZPLCommands.FieldOrigin(X, Y, 0));
            string font_name = Utils.FontToPrinterFont(Font);
            // The argument 28 is passed as given to the encoding command, ahead of the font and
            // field data that depend on it.
            sb.AppendLine(ZPLCommands.ChangeInternationalFontEncoding(28));
            // The font file path is built from FileLocation.E, the printer font name returned by
            // Utils.FontToPrinterFont, and a .TTF extension.
            sb.AppendLine(ZPLCommands.UseFontNameToCallFont(Orientation, Size, Size, $"{FileLocation.E}:{font_name}.TTF"));
            // Declares "_" as the escape prefix for this field. It must come before FieldData,
            // whose text is run through Utils.StringToHexadecimal.
            sb.AppendLine(ZPLCommands.FieldHexadecimalIndicator("_"));
            // Append rather than AppendLine, so the ^FS that closes the field follows on the same
            // line.
            sb.Append(ZPLCommands.FieldData(Utils.StringToHexadecimal(data_value)));
            sb.AppendLine("^FS");
            return sb.ToString();
        }

        /// <summary>
        /// Each value is written with ToString, so Custom and Orientation appear as enum names and
        /// UseValue as "True" or "False". FromXml reads back these same forms.
        /// </summary>
        public void ToXml(XmlDocument document, XmlNode node)
        {
            XmlNode child = document.CreateNode(XmlNodeType.Element, string.Empty, this.Type.ToString(), string.Empty);

            XmlNode value = document.CreateNode(XmlNodeType.Element, string.Empty, "X", string.Empty);
            value.InnerText = this.X.ToString();
            child.AppendChild(value);

            value = document.CreateNode(XmlNodeType.Element, string.Empty, "Y", string.Empty);
            value.InnerText = this.Y.ToString();
            child.AppendChild(value);

            value = document.CreateNode(XmlNodeType.Element, string.Empty, "UseValue", string.Empty);
            value.InnerText = this.UseValue.ToString();
            child.AppendChild(value);

            value = document.CreateNode(XmlNodeType.Element, string.Empty, "Custom", string.Empty);
            value.InnerText = this.Custom.ToString();
            child.AppendChild(value);

            value = document.CreateNode(XmlNodeType.Element, string.Empty, "Orientation", string.Empty);
            value.InnerText = this.Orientation.ToString();
            child.AppendChild(value);

            value = document.CreateNode(XmlNodeType.Element, string.Empty, "Text", string.Empty);
            value.InnerText = this.Text;
            child.AppendChild(value);

            value = document.CreateNode(XmlNodeType.Element, string.Empty, "Size", string.Empty);
            value.InnerText = this.Size.ToString();
            child.AppendChild(value);

            value = document.CreateNode(XmlNodeType.Element, string.Empty, "Font", string.Empty);
            value.InnerText = this.Font;
            child.AppendChild(value);

            node.AppendChild(child);
        }
        /// <summary>
        /// A missing child element leaves its property unchanged. A non-numeric X, Y or Size, or a
        /// non-boolean UseValue, throws from Convert.
        /// </summary>
        public void FromXml(XmlNode node)
        {
            if (node != null)
            {
                XmlElement leaf = node["X"];
                if (leaf != null)
                {
                    this.X = Convert.ToInt32(leaf.InnerText);
                }
                leaf = node["Y"];
                if (leaf != null)
                {
                    this.Y = Convert.ToInt32(leaf.InnerText);
                }
                leaf = node["UseValue"];
                if (leaf != null)
                {
                    this.UseValue = Convert.ToBoolean(leaf.InnerText);
                }
                leaf = node["Custom"];
                if (leaf != null)
                {
                    // Names are compared in lowercase. An unrecognised name leaves Custom
                    // unchanged, so a CustomValue member without a case here does not load back
                    // from XML.
                    switch (leaf.InnerText.ToLower())
                    {
                        case "none":
                            {
                                this.Custom = CustomValue.None;
                            }
                            break;
                        case "gtin":
                            {
                                this.Custom = CustomValue.GTIN;
                            }
                            break;
                        case "name":
                            {
                                this.Custom = CustomValue.Name;
                            }
                            break;
                        case "batch":
                            {
                                this.Custom = CustomValue.Batch;
                            }
                            break;
                        case "serialnumber":
                            {
                                this.Custom = CustomValue.SerialNumber;
                            }
                            break;
                        case "level":
                            {
                                this.Custom = CustomValue.Level;
                            }
                            break;
                        case "tnved":
                            {
                                this.Custom = CustomValue.TNVED;
                            }
                            break;
                        case "datenow":
                            {
                                this.Custom = CustomValue.DateNow;
                            }
                            break;
                        case "sscc":
                            {
                                this.Custom = CustomValue.SSCC;
                            }
                            break;
                    }
                }
                leaf = node["Orientation"];
                if (leaf != null)
                {
                    // Same rule as Custom: an unrecognised name keeps the current Orientation.
                    switch (leaf.InnerText.ToLower())
                    {
                        case "undefined":
                            {
                                this.Orientation = Orientation.Undefined;
                            }
                            break;
                        case "n":
                            {
                                this.Orientation = Orientation.N;
                            }
                            break;
                        case "r":
                            {
                                this.Orientation = Orientation.R;
                            }
                            break;
                        case "i":
                            {
                                this.Orientation = Orientation.I;
                            }
                            break;
                        case "b":
                            {
                                this.Orientation = Orientation.B;
                            }
                            break;
                    }
                }
                leaf = node["Text"];
                if (leaf != null)
                {
                    this.Text = leaf.InnerText;
                }
                leaf = node["Size"];
                if (leaf != null)
                {
                    this.Size = Convert.ToInt32(leaf.InnerText);
                }
                leaf = node["Font"];
                if (leaf != null)
                {
                    this.Font = leaf.InnerText;
                }
            }
        }

        /// <summary>
        /// Size goes back from pixels to points with rounding: 16 px gives 12 and "12pt", while 13
        /// px gives 9.75, which rounds to "10pt". This way a 10pt value survives the truncation in
        /// the dynamic constructor.
        /// </summary>
        public IPrintableItemTransfer ToTransferObject()
        {
            return new PrintableTextTransfer()
            {
                type = this.Type.ToString().ToLower(),
                useValue = this.UseValue,
                textValue = ((int)this.Custom).ToString(),
                left = this.X,
                top = this.Y,
                rotate = (int)this.Orientation,
                text = this.Text,
                size = $"{Convert.ToInt32(Math.Round(Size * 72.0 / 96.0))}pt",
                font = this.Font
            };
        }

        #endregion
    }
}
