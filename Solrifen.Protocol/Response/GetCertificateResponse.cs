/*
 * Serializes and parses a reply with a boolean result and an optional single certificate. ToString
 * writes the certificate through ToXml next to the result element. Parse reads it back with
 * Certificate.Parse only when a certificate element sits directly under the root.
 */
using System;
using Solrifen.Log;
using System.Xml.Linq;
using Solrifen.Protocol.Logic;

namespace Solrifen.Protocol.Response
{
    public class GetCertificateResponse : BasicResponse
    {
        public Certificate Certificate { get; set; } //Сертификат

        public GetCertificateResponse(string id)
            : base(id)
        {
        }

        public GetCertificateResponse(XDocument xml) : base(xml)
        {
        }

        public override string GetName() { return "get-certificate-response"; }

        public override string ToString()
        {
            return
                new XElement("response",
                    new XAttribute("name", GetName()),
                    new XAttribute("id", id),
                    new XElement("result",new XElement("return-value", Result.ToString().ToLower())),
                    Certificate != null ? Certificate.ToXml() : null
                    ).ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                // This path requires the root to be response, with result/return-value directly
                // beneath it; otherwise an exception is thrown, logged, and nothing is assigned.
                Result = Convert.ToBoolean(xml.Element("response").Element("result").Element("return-value").Value);

                var element = xml.Root.Element("certificate");
                // The certificate element is optional; when it is absent, Certificate keeps its
                // current value.
                if (element != null)
                {
                    Certificate = Certificate.Parse(element);
                }

            }
            catch (Exception ex)
            {
                Util.log.Error(ex, "FATAL! Exception!");
            }
        }
    }
}
