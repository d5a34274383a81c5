/*
 * Carries a certificate id as text in an XML request. ToString writes a certificate-id child,
 * Parse reads it back unconverted, and GetResponse creates a GetCertificateResponse that shares
 * this request's id.
 */
using System;
using System.Xml.Linq;
using Solrifen.Log;
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Response;

namespace Solrifen.Protocol.Request
{

    public class GetCertificateRequest : BasicRequest
    {
        
        /// <summary>
        /// Kept as a string, unlike the int ids in the other requests, so no numeric conversion is
        /// applied.
        /// </summary>
        public string CertificateId { get; set; }

        
        public GetCertificateRequest()
        {
        }

        
        public GetCertificateRequest(XDocument xml)
            : base(xml)
        {
            
        }

        
        public override string GetName()
        {
            return "get-certificate-request";
        }

        
        public override IResponse GetResponse()
        {
            return new GetCertificateResponse(id);
        }

        
        public override string ToString()
        {
            // A null CertificateId is written as an empty certificate-id element, which reads back
            // as "".
            return new XElement("request",
                                new XAttribute("name", GetName()),
                                new XAttribute("id", id),
                                new XElement("certificate-id", CertificateId)).ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                // A missing element makes .Value throw. The exception is logged, and CertificateId
                // stays null on a new instance.
                CertificateId = xml.Element("request").Element("certificate-id").Value;
            }
            catch (Exception e)
            {
                Util.log.Error(e, "FAILED! Exception!");
            }
        }
    }
}
