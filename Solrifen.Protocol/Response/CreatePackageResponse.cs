/*
 * Serializes a package-creation reply to XML and parses one back. ToString writes a response
 * element with a result element, followed by the package fields as siblings of that result. Parse
 * looks up each element by name anywhere in the document, so how deeply a field is nested does not
 * matter. It reads the package fields only when the result is true, and each field stays null
 * unless its element is present.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Solrifen.Log;

namespace Solrifen.Protocol.Response
{
    public class CreatePackageResponse : BasicResponse
    {
        /// <summary>
        /// Null means the element was absent or the result was false; an element that is present
        /// but holds non-numeric text yields 0.
        /// </summary>
        public int? PackageId { get; set; }
        public int? PackageType { get; set; }
        public int? BatchId { get; set; }
        public string Description { get; set; }
        public string Serial { get; set; }

        public CreatePackageResponse(string id) : base(id)
        {
        }

        public CreatePackageResponse(XDocument xml) : base(xml)
        {
        }
        public override string GetName() { return "create-package-response"; }

        public override string ToString()
        {
            return
                new XElement("response",
                    new XAttribute("name", GetName()),
                    new XAttribute("id", id),
                    new XElement("result",new XElement("return-value", Result.ToString().ToLower())),
                    new XElement(new XElement("batch-id", BatchId)),
                    new XElement(new XElement("package-id", PackageId)),
                    new XElement(new XElement("description", Description)),
                    new XElement(new XElement("package-type", PackageType)),
                    new XElement(new XElement("serial", Serial))
                ).ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                // First throws when there is no return-value element; the catch logs the error and
                // leaves every property at its previous value.
                Result = Convert.ToBoolean(xml.Descendants("return-value").First().Value);
                if (Result)
                {
                    var packageType = xml.Descendants("package-type").FirstOrDefault();
                    if (packageType != null)
                    {
                        int value = 0;
                        // The TryParse return value is ignored. On failure value stays 0, so "abc"
                        // or an empty element sets PackageType to 0.
                        Int32.TryParse(packageType.Value, out value);
                        PackageType = value;
                    }

                    var batchid = xml.Descendants("batch-id").FirstOrDefault();
                    if (batchid != null)
                    {
                        int value = 0;
                        Int32.TryParse(batchid.Value, out value);
                        BatchId = value;
                    }

                    var packageid = xml.Descendants("package-id").FirstOrDefault();
                    if (packageid != null)
                    {
                        int value = 0;
                        Int32.TryParse(packageid.Value, out value);
                        PackageId = value;
                    }

                    var description = xml.Descendants("description").FirstOrDefault();
                    if (description != null)
                    {
                        Description = description.Value;
                    }

                    var serial = xml.Descendants("serial").FirstOrDefault();
                    if (serial != null)
                    {
                        Serial = serial.Value;
                    }
                }
            }
            catch (Exception ex)
            {
                Util.log.Error(ex, "FATAL! Exception!");
            }
        }
    }
}
