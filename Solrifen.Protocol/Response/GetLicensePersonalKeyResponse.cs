/*
 * Extends the license reply with a personal key. Parse reuses the license fields through
 * base.Parse and then reads personal-key. ToString repeats the base layout with personal-key
 * inserted before valid-till. Each nested XElement pair is a copy, so every field ends up as a
 * direct child of response.
 */
using Solrifen.Log;
using System;
using System.Linq;
using System.Xml.Linq;

namespace Solrifen.Protocol.Response
{
    public class GetLicensePersonalKeyResponse : GetLicenseResponse
    {
        public string PersonalKey { get; set; }

        public GetLicensePersonalKeyResponse(string id) : base(id)
        {
        }

        public GetLicensePersonalKeyResponse(XDocument xml) : base(xml)
        {
        }

        public override string GetName()
        {
            return "get-license-personal-key-response";
        }

        public override string ToString()
        {
            return new XElement(
                 "response",
                    new XAttribute("name", GetName()),
                    new XAttribute("id", this.id),
                    new XElement("result",
                        new XElement("return-value", Result.ToString().ToLower())
                    ),
                    new XElement(
                        new XElement("company-name", CompanyName)
                    ),
                    new XElement(
                        new XElement("company-address", CompanyAddress)
                    ),
                    new XElement(
                        new XElement("company-inn", CompanyInn)
                    ),
                    new XElement(
                        new XElement("personal-key", PersonalKey)
                    ),
                    new XElement(
                        new XElement("valid-till", ValidTill)
                    ),
                    new XElement(
                        new XElement("status", Status)
                    )
                 ).ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                // base.Parse catches and logs its own errors, so a failure in the license fields
                // does not stop the personal key from being read.
                base.Parse(xml);
                // This searches the whole document. A missing personal-key throws, is logged
                // below, and leaves PersonalKey null.
                PersonalKey = xml.Descendants("personal-key").First().Value;
            }
            catch (Exception ex)
            {
                Util.log.Error(ex, "FATAL! Exception!");
            }
        }

    }
}
