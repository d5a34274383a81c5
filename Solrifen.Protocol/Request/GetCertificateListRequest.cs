/*
 * Has no payload: the XML holds only name and id attributes, Parse reads nothing, and GetResponse
 * creates a GetCertificateListResponse that shares this request's id.
 */
using System.Xml.Linq;
using Solrifen.Log;
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Response;

namespace Solrifen.Protocol.Request
{
    public class GetCertificateListRequest : BasicRequest
    {
        
        public GetCertificateListRequest()
        {
        }

        
        public GetCertificateListRequest(XDocument xml)
            : base(xml)
        {
            
        }

        
        public override string GetName()
        {
            return "get-certificate-list-request";
        }

        
        public override IResponse GetResponse()
        {
            return new GetCertificateListResponse(id);
        }



        public override string ToString()
        {
            // Writes only the root element; there are no child elements.
            return new XElement("request",
                                new XAttribute("name", GetName()),
                                new XAttribute("id", id)).ToString();
        }

        /// <summary>
        /// With no fields to fill, nothing is read from the document.
        /// </summary>
        protected override void Parse(XDocument xml)
        {
        }
    }
}
