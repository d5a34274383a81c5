/*
 * Requests creation of a package for a batch, giving a batch id and a package type. Unlike the
 * other requests here, Parse searches the whole document and turns malformed numbers into 0. A
 * missing element leaves its property unchanged, so neither case throws.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Solrifen.Protocol.Interfaces;

namespace Solrifen.Protocol.Request
{
    public class CreatePackageRequest : BasicRequest
    {
        public int BatchId { get; set; }
        public int PackageType { get; set; }

        public CreatePackageRequest()
        {
            
        }

        public CreatePackageRequest(XDocument xml)
            : base(xml)
        {

        }

        public override string GetName()
        {
            return "create-package-request";
        }

        public override IResponse GetResponse()
        {
            return new Response.CreatePackageResponse(id);
        }

        public override string ToString()
        {
             return new XElement("request",
                                new XAttribute("name", GetName()),
                                new XAttribute("id", id),
                                new XElement("batch-id", BatchId),
                                new XElement("package-type", PackageType)
                                ).ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                // Descendants finds package-type at any depth, not only directly under request. If
                // there are several, the first in document order wins.
                var packageType = xml.Descendants("package-type").FirstOrDefault();
                if (packageType != null)
                {
                    int i = 0;
                    // TryParse sets i to 0 when the text is not an integer, so "abc" or "" gives a
                    // PackageType of 0. Its boolean return value is ignored.
                    int.TryParse(packageType.Value, out i);
                    PackageType = i;
                }

                // Read independently of package-type, so a missing batch-id leaves BatchId
                // unchanged while PackageType may still have been set.
                var batchId = xml.Descendants("batch-id").FirstOrDefault();
                if (batchId != null)
                {
                    int i = 0;
                    int.TryParse(batchId.Value, out i);
                    BatchId = i;
                }
            }
            catch (Exception ex)
            {
                Log.Util.log.Error(ex, "FAILED! Exception!");
            }
        }
    }
}
