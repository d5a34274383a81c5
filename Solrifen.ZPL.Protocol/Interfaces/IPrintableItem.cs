/*
 * Contract for a positioned label item that builds a command string from CustomData, saves and
 * loads itself through XML nodes, and converts to a transfer object.
 */
using Solrifen.ZPL.Protocol.Enums;
using Solrifen.ZPL.Protocol.Types;
using System.Xml;

namespace Solrifen.ZPL.Protocol.Interfaces
{
    public interface IPrintableItem
    {
        PrintableType Type { get; }
        int X { get; set; }
        int Y { get; set; }

        string ToZPLCommand(CustomData data);

        void ToXml(XmlDocument document, XmlNode node);

        void FromXml(XmlNode node);

        IPrintableItemTransfer ToTransferObject();
    }
}
