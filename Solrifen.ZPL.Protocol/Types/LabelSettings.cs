/*
 * Holds a label's ID, name, print density and size, with defaults set by the constructor. ToXml
 * writes these values as children of a LabelSettings element appended to a given node, and FromXml
 * reads that same layout back, so element names must match between the two. ToTransferObject
 * copies the values into a LabelSettingsTransfer.
 */
using System;
using System.Xml;

namespace Solrifen.ZPL.Protocol.Types
{
    public class LabelSettings
    {
        public Int32 ID { get; set; }
        public String Name { get; set; }

        public Int32 PrintDensity { get; set; }

        public Int32 SizeX { get; set; }
        public Int32 SizeY { get; set; }
        #region Construction / Destruction

        public LabelSettings()
        {
            // -1 stays the ID until FromXml or a caller assigns one.
            ID = -1;
            Name = "Unnamed";

            PrintDensity = 203;

            SizeX = 6;
            SizeY = 4;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The LabelSettings element is filled completely before being appended, so node only gains
        /// a finished element. document must own node, or AppendChild throws.
        /// </summary>
        public void ToXml(XmlDocument document, XmlNode node)
        {
            XmlNode nLabelSettings = document.CreateNode(XmlNodeType.Element, String.Empty, "LabelSettings",
                String.Empty);

            XmlNode nThis = document.CreateNode(XmlNodeType.Element, String.Empty, "ID", String.Empty);
            nThis.InnerText = ID.ToString();
            nLabelSettings.AppendChild(nThis);

            nThis = document.CreateNode(XmlNodeType.Element, String.Empty, "Name", String.Empty);
            nThis.InnerText = Name;
            nLabelSettings.AppendChild(nThis);

            nThis = document.CreateNode(XmlNodeType.Element, String.Empty, "PrintDensity", String.Empty);
            nThis.InnerText = PrintDensity.ToString();
            nLabelSettings.AppendChild(nThis);

            nThis = document.CreateNode(XmlNodeType.Element, String.Empty, "SizeX", String.Empty);
            nThis.InnerText = SizeX.ToString();
            nLabelSettings.AppendChild(nThis);

            nThis = document.CreateNode(XmlNodeType.Element, String.Empty, "SizeY", String.Empty);
            nThis.InnerText = SizeY.ToString();
            nLabelSettings.AppendChild(nThis);

            node.AppendChild(nLabelSettings);
        }

        /// <summary>
        /// node must be the parent holding LabelSettings, as ToXml produces. Missing elements keep
        /// the current values, so defaults survive partial XML. Non-numeric text makes
        /// Convert.ToInt32 throw, with earlier fields already updated.
        /// </summary>
        public void FromXml(XmlNode node)
        {
            XmlElement eRoot = node["LabelSettings"];
            if (eRoot == null) return;

            XmlElement eLabelSettings = eRoot["ID"];
            if (eLabelSettings != null)
                ID = Convert.ToInt32(eLabelSettings.InnerText);

            eLabelSettings = eRoot["Name"];
            if (eLabelSettings != null)
                Name = eLabelSettings.InnerText;

            eLabelSettings = eRoot["PrintDensity"];
            if (eLabelSettings != null)
                PrintDensity = Convert.ToInt32(eLabelSettings.InnerText);

            eLabelSettings = eRoot["SizeX"];
            if (eLabelSettings != null)
                SizeX = Convert.ToInt32(eLabelSettings.InnerText);

            eLabelSettings = eRoot["SizeY"];
            if (eLabelSettings != null)
                SizeY = Convert.ToInt32(eLabelSettings.InnerText);
        }

        /// <summary>
        /// Each property maps to a short transfer name, for example PrintDensity to labelPD.
        /// </summary>
        public LabelSettingsTransfer ToTransferObject()
        {
            return new LabelSettingsTransfer
            {
                id = ID,
                name = Name,
                labelPD = PrintDensity,
                labelSizeX = SizeX,
                labelSizeY = SizeY
            };
        }

        #endregion
    }
}
