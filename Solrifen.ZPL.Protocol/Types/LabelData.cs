/*
 * LabelData holds one label's settings and the list of printable items, and moves them between
 * three forms: XML wrapped in UTF-8 Base64 (ToString and FromString), loosely typed JSON (Create
 * and the two Convert helpers) and a transfer object. Items are rebuilt by their element name or
 * JSON type. Every conversion catches all exceptions, so failures come back as an empty string,
 * null, a partly filled object or an unchanged label instead of throwing.
 */
namespace Solrifen.ZPL.Protocol.Types
{
    #region Using Directives

    using Solrifen.ZPL.Protocol.Interfaces;

    using Newtonsoft.Json;

    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Xml;

    #endregion

    public class LabelData
    {
        #region Fields

        private readonly LabelSettings   settings;
        private readonly List<IPrintableItem> items;
        #endregion

        #region Public Propites

        public LabelSettings Settings
        {
            get { return this.settings; }
        }

        public List<IPrintableItem> Items
        {
            get { return this.items; }
        }

        #endregion

        #region C'tor/D'tor

        public LabelData()
        {
            this.settings = new LabelSettings();
            this.items    = new List<IPrintableItem>();
        }

        /// <summary>
        /// Keeps the given references as they are, so later changes to the caller's list show up in
        /// Items; a null argument is stored too.
        /// </summary>
        public LabelData(LabelSettings settings, List<IPrintableItem> items)
        {
            this.settings = settings;
            this.items    = items;
        }

        #endregion

        #region Other

        /// <summary>
        /// Serialises to a single LabelData root whose settings are written by LabelSettings.ToXml,
        /// followed by an Items element with one child per item in list order. Any exception gives
        /// an empty string.
        /// </summary>
        public override string ToString()
        {
            string output = string.Empty;

            try
            {
                XmlDocument xmlDoc    = new XmlDocument();
                XmlNode     xmlLabel  = xmlDoc.CreateNode(XmlNodeType.Element, "LabelData", string.Empty);

                this.settings.ToXml(xmlDoc, xmlLabel);

                XmlNode xmlItems = xmlDoc.CreateNode(XmlNodeType.Element, "Items", string.Empty);

                foreach (IPrintableItem item in this.items)
                    item.ToXml(xmlDoc, xmlItems);

                xmlLabel.AppendChild(xmlItems);
                xmlDoc.AppendChild(xmlLabel);

                // InnerXml carries no XML declaration, so the Base64 text holds only the element
                // markup.
                output = ToBase64(xmlDoc.InnerXml);
            }
            catch (Exception) {}

            return output;
        }

        /// <summary>
        /// Reverses ToString. Text that fails Base64 decoding becomes an empty string, LoadXml then
        /// throws, and the catch leaves the label unchanged.
        /// </summary>
        public void FromString(string str)
        {
            try
            {
                string    xml      = FromBase64(str);

                XmlDocument xmlDoc   = new XmlDocument();
                // With a null resolver, external resources such as DTDs are not fetched while
                // parsing.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(xml);

                XmlNode     xmlLabel = xmlDoc.FirstChild;

                if (xmlLabel == null)
                    return;

                // Settings are overwritten before the items are cleared, so input that lacks an
                // Items element still updates the settings but leaves the label with no items.
                this.settings.FromXml(xmlLabel);

                this.items.Clear();

                XmlElement xmlArray = xmlLabel["Items"];

                if (xmlArray == null)
                    return;

                foreach (XmlElement xmlItem in xmlArray)
                {
                    IPrintableItem item = null;

                    switch (xmlItem.Name)
                    {
                        case "Text":     item = new PrintableText(xmlItem);     break;
                        case "BarCode":  item = new PrintableBarCode(xmlItem);  break;
                        case "Image":    item = new PrintableImage(xmlItem);    break;
                    }
                    
                    // An element with any other name is skipped and adds no entry.
                    if (item != null)
                        this.items.Add(item);
                }
            }
            catch (Exception) {}
        }

        public LabelDataTransfer ToTransferObject()
        {
            LabelDataTransfer         labelTransfer     = new LabelDataTransfer();
            List<IPrintableItemTransfer>  itemsTransferList = new List<IPrintableItemTransfer>();

            foreach (IPrintableItem item in this.items)
            {
                itemsTransferList.Add(item.ToTransferObject());
            }

            labelTransfer.label = this.settings.ToTransferObject();
            labelTransfer.items = itemsTransferList.ToArray();

            return labelTransfer;
        }


        /// <summary>
        /// Encodes the UTF-8 bytes, so "Hi" becomes "SGk=".
        /// </summary>
        private static string ToBase64(string text)
        {
            string output = string.Empty;

            try
            {
                output = Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
            }
            catch (Exception) {}

            return output;
        }

        private static string FromBase64(string base64)
        {
            string output = string.Empty;

            try
            {
                byte[] data = Convert.FromBase64String(base64);
                output = Encoding.UTF8.GetString(data);
            }
            catch (Exception) {}

            return output;
        }

        #endregion

        /// <summary>
        /// Expects an object with "label" and "items" properties. Each part is turned back into
        /// JSON text and parsed again by its helper. Any failure, including a missing property,
        /// returns null.
        /// </summary>
        public static LabelData Create(string json)
        {
            LabelData label = null;

            try
            {
                dynamic data     = JsonConvert.DeserializeObject(json);
                var     settings = LabelSettingsConvert(data.label.ToString());
                var     items    = ItemsDataConvert(data.items.ToString());
                label              = new LabelData(settings, items);
            }
            catch (Exception) { }
            return label;
        }

        /// <summary>
        /// FromString catches its own errors, so undecodable input gives a label with default
        /// settings and no items, not null.
        /// </summary>
        public static LabelData CreateFromBase64(string base64)
        {
            LabelData label = null;
            try
            {
                label = new LabelData();
                label.FromString(base64);
            }
            catch (Exception) { }
            return label;
        }

        /// <summary>
        /// Fields are set in order, so an exception part-way returns an object with only the
        /// earlier fields filled.
        /// </summary>
        public static LabelSettings LabelSettingsConvert(string json)
        {
            LabelSettings result = new LabelSettings();
            try
            {
                dynamic data   = JsonConvert.DeserializeObject(json);
                result.ID      = data.id;
                result.Name    = data.name;
                result.PrintDensity   = data.labelPD;
                result.SizeX           = data.labelSizeX;
                result.SizeY           = data.labelSizeY;
            }
            catch (Exception) {}
            return result;
        }

        /// <summary>
        /// Both "code128" and "datamatrix" become PrintableBarCode, and other types are skipped. If
        /// one entry throws, the items built so far are returned.
        /// </summary>
        public static List<IPrintableItem> ItemsDataConvert(string json)
        {
            List<IPrintableItem> result = new List<IPrintableItem>();

            try
            {
                dynamic items = JsonConvert.DeserializeObject(json);

                foreach (var item in items)
                {
                    switch (item.type.ToString())
                    {
                        case "text": result.Add(new PrintableText(item)); break;
                        case "code128":
                        case "datamatrix": result.Add(new PrintableBarCode(item)); break;
                        case "image":
                            result.Add(new PrintableImage(item));
                            break;
                    }
                }
            }
            catch (Exception) {}
            return result;
        }
    }
}
