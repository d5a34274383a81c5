/*
 * Request with no payload: only the name and id travel, so Parse has nothing to read.
 */
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Response;
using System.Xml.Linq;

namespace Solrifen.Protocol.Request
{
    public class GetVersionRequest : BasicRequest
    {
        public GetVersionRequest()
        {
        }

        public GetVersionRequest(XDocument xml) : base(xml)
        {
        }

        public override string GetName()
        {
            return "get-version-request";
        }

        public override string ToString()
        {
            return new XElement("request",
                new XAttribute("name", GetName()),
                new XAttribute("id", id))
                .ToString();
        }

        public override IResponse GetResponse()
        {
            return new GetVersionResponse(id);
        }

        /// <summary>
        /// Empty because the base constructor already takes the id, the only data this request
        /// carries.
        /// </summary>
        protected override void Parse(XDocument xml)
        {
        }
    }
}
