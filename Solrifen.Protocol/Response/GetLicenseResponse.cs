/*
 * Carries license details as strings: company name, address, CompanyInn, ValidTill and status.
 * ToString writes each one as a child of response. Parse, run from the base constructor on
 * incoming XML, reads each one back by element name. A subclass can call base.Parse and then read
 * extra fields.
 */
using Solrifen.Log;
using System;
using System.Linq;
using System.Xml.Linq;


namespace Solrifen.Protocol.Response
{
    public class GetLicenseResponse : BasicResponse
    {
        public string CompanyName { get; set; }
        public string CompanyAddress { get; set; }
        public string CompanyInn { get; set; }
        /// <summary>
        /// This is kept as text and no date parsing happens, so any string passes through
        /// unchanged.
        /// </summary>
        public string ValidTill { get; set; }
        public string Status { get; set; }

        public GetLicenseResponse(string id) : base(id)
        {
        }

        public GetLicenseResponse(XDocument xml) : base(xml)
        {
        }

        public override string GetName()
        {
            return "get-license-response";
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
                // Each field is the first element with that name anywhere in the document. The
                // first missing one throws, which leaves it and every later field null. Example:
                // without valid-till, the three company fields are set, but ValidTill and Status
                // stay null.
                Result = Convert.ToBoolean(xml.Descendants("return-value").First().Value);
                CompanyName = xml.Descendants("company-name").First().Value;
                CompanyAddress = xml.Descendants("company-address").First().Value;
                CompanyInn = xml.Descendants("company-inn").First().Value;
                ValidTill = xml.Descendants("valid-till").First().Value;
                Status = xml.Descendants("status").First().Value;
            }
            catch (Exception ex)
            {
                Util.log.Error(ex, "FATAL! Exception!");
            }
        }
    }
}
