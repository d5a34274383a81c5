/*
 * Has no payload: the XML carries only name and id attributes, Parse reads nothing, and
 * GetResponse creates a ReconnectScannerResponse that shares this request's id.
 */
using System.Xml.Linq;
using Solrifen.Log;
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Response;

namespace Solrifen.Protocol.Request
{
    public class ReconnectScannerRequest : BasicRequest
    {
        public ReconnectScannerRequest()
        {
        }

        public ReconnectScannerRequest(XDocument xml) : base(xml)
        {
        }

        public override string GetName()
        {
            return "reconnect-scanner-request";
        }

        public override string ToString()
        {
            return new XElement("request",
                                new XAttribute("name", GetName()),
                                new XAttribute("id", id)).ToString();
        }

        public override IResponse GetResponse()
        {
            return new ReconnectScannerResponse(id);
        }

        /// <summary>
        /// With no fields, this is left empty.
        /// </summary>
        protected override void Parse(XDocument xml)
        {
        }
    }
}
