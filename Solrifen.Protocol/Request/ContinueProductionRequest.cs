/*
 * Wraps a production id in an XML request and reads it back. ToString writes a request element
 * with name and id attributes and a production-id child, and Parse turns that child into
 * ProductionId. GetResponse pairs the request with a ContinueProductionResponse that carries the
 * same id.
 */
using System;
using System.Xml.Linq;
using Solrifen.Log;
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Response;

namespace Solrifen.Protocol.Request
{

    public class ContinueProductionRequest : BasicRequest
    {
        
        public int ProductionId { get; set; }

        public ContinueProductionRequest()
        {
        }

        
        public ContinueProductionRequest(XDocument xml)
            : base(xml)
        {

        }

        
        public override string GetName()
        {
            return "continue-production-request";
        }

        public override IResponse GetResponse()
        {
            // The response is built from this request's id, so both carry one value.
            return new ContinueProductionResponse(id);
        }

        
        public override string ToString()
        {
            return new XElement("request",
                                new XAttribute("name", GetName()),
                                new XAttribute("id", id),
                                new XElement("production-id", ProductionId)).ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                // A missing production-id child makes Element return null, so .Value throws; text
                // such as "abc" throws FormatException. Either way the catch logs it, and
                // ProductionId keeps its earlier value, which is 0 on a new instance.
                ProductionId = Convert.ToInt32(xml.Element("request").Element("production-id").Value);
            }
            catch (Exception e)
            {
                Util.log.Error(e, "FATAL! Exception!");
            }
        }
    }
}
