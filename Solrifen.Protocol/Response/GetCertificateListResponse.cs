/*
 * Serializes and parses a reply carrying a boolean result and a list of Certificate entries.
 * ToString writes each entry with ToXml inside a certificates element. Parse rebuilds the list by
 * passing each certificate child to Certificate.Parse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solrifen.Log;
using System.Xml.Linq;
using Solrifen.Protocol.Logic;

namespace Solrifen.Protocol.Response
{
    public class GetCertificateListResponse : BasicResponse
    {
        public List<Certificate> Certificates; //Сертификаты

        public GetCertificateListResponse(string id)
            : base(id)
        {
            // Only this constructor creates the list here; Parse creates its own.
            Certificates = new List<Certificate>();
        }

        public GetCertificateListResponse(XDocument xml) : base(xml)
        {
        }

        public override string GetName() { return "get-certificate-list-response"; }

        public override string ToString()
        {
            return
                new XElement("response",
                    new XAttribute("name", GetName()),
                    new XAttribute("id", id),
                    new XElement("result",new XElement("return-value", Result.ToString().ToLower())),
                    new XElement("certificates", from x in Certificates
                                              select x.ToXml())
                    ).ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                // The list is replaced first, so a parse that fails partway still leaves
                // Certificates as an empty list rather than null or stale.
                Certificates = new List<Certificate>();
                // This needs the root to be response, with result and return-value as direct
                // children; a missing step throws and is logged below.
                Result = Convert.ToBoolean(xml.Element("response").Element("result").Element("return-value").Value);

                // Without a certificates element, Element returns null and this call throws.
                // Result is already set, and Certificates stays empty.
                var list = xml.Root.Element("certificates").Elements("certificate").ToList();
                Certificates.AddRange(from x in list
                               select Certificate.Parse(x));

            }
            catch (Exception ex)
            {
                Util.log.Error(ex, "FATAL! Exception!");
            }
        }
    }
}
