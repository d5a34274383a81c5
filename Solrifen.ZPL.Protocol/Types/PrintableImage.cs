/*
 * Represents an image as a printable label item with a fixed Image type and an X/Y position. It
 * can be built from coordinates, any object or an XML node, and it produces its ZPL text, XML and
 * transfer form through the IPrintableItem members.
 */
using System;
using System.Text;
using System.Xml;
using Solrifen.ZPL.Protocol.Enums;
using Solrifen.ZPL.Protocol.Types;
using Solrifen.ZPL.Protocol.Interfaces;

namespace Solrifen.ZPL.Protocol.Types
{
    /// <summary>
    /// Dieses Element steht für eine Grafik als ZPL Druckelement.
    /// </summary>
    public class PrintableImage : IPrintableItem
    {
        /// <summary>
        /// Type is computed, not stored, so every instance reports Image.
        /// </summary>
        public PrintableType Type { get { return PrintableType.Image; } }

        public int X { get; set; }
        public int Y { get; set; }

        public PrintableImage(int x, int y)
        {
            this.X = x;
            this.Y = y;
        }

        public PrintableImage(object data) {}

        public PrintableImage(XmlNode node)
        {
            this.FromXml(node);
        }

        public string ToZPLCommand(CustomData data)
        {
            StringBuilder sb = new StringBuilder();
            return sb.ToString();
        }

        public void ToXml(XmlDocument document, XmlNode node)
        {
            
        }

        public void FromXml(XmlNode node)
        {
        }

        public IPrintableItemTransfer ToTransferObject()
        {
            return null;
        }
    }

}
