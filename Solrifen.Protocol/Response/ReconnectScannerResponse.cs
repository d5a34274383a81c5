/*
 * Represents a reply that carries no data. Parse reads nothing from the XML, and ToString always
 * writes the fixed return value "ok", whatever Result holds.
 */
using System.Xml.Linq;

namespace Solrifen.Protocol.Response
{
    public class ReconnectScannerResponse : BasicResponse
    {
        public ReconnectScannerResponse(string id)
            : base(id)
        {
        }

        public ReconnectScannerResponse(XDocument xml)
            : base(xml)
        {
        }

        /// <summary>
        /// Reads nothing, so any document is accepted and no property changes.
        /// </summary>
        protected override void Parse(XDocument xml)
        {
        }

        public override string GetName()
        {
            return "reconnect-scanner-response";
        }

        public override string ToString()
        {
            // The return-value is the literal "ok", not a boolean string.
            return new XElement("response",
                new XAttribute("name", GetName()),
                new XAttribute("id", id),
                new XElement("result",new XElement("return-value", "ok")))
                    .ToString();
        }
    }
}
