/*
 * Carries a request to add a package, given as a production id and a package type, to and from
 * XML. ToString and Parse use the same production-id and package-type element names, and
 * GetResponse pairs the request with an AddPackageResponse that has the same id.
 */
using System;
using System.Xml.Linq;
using Solrifen.Protocol.Interfaces;

namespace Solrifen.Protocol.Request
{
    public class AddPackageRequest : BasicRequest
    {
        public int PackageType { get; set; }
        public int ProductionId { get; set; }

        public AddPackageRequest()
        {
            
        }

        public AddPackageRequest(XDocument xml)
            : base(xml)
        {

        }

        public override string GetName()
        {
            return "add-package-request";
        }

        public override IResponse GetResponse()
        {
            return new Response.AddPackageResponse(id);
        }

        public override string ToString()
        {
             // ToString writes production-id before package-type. Parse fetches each element by
             // name, so it does not depend on this order.
             return new XElement("request",
                                new XAttribute("name", GetName()),
                                new XAttribute("id", id),
                                new XElement("production-id", ProductionId),
                                new XElement("package-type", PackageType)
                                ).ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                // Both fields are read in order inside one try. If production-id parses but
                // package-type is missing or not a number, ProductionId keeps its new value while
                // PackageType stays unchanged.
                ProductionId = Convert.ToInt32(xml.Element("request").Element("production-id").Value);
                PackageType = Convert.ToInt32(xml.Element("request").Element("package-type").Value);
            }
            catch (Exception ex)
            {
                Log.Util.log.Error(ex, "FAILED! Exception!");
            }
        }
    }
}
