/*
 * Carries one production id as an XML request and pairs it with a DeleteOrderResponse. The
 * request, its response and the XML tag all share the same id.
 */
using System;
using System.Xml.Linq;
using Solrifen.Log;
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Response;

namespace Solrifen.Protocol.Request
{

    public class DeleteOrderRequest : BasicRequest
    {
        
        public int ProductionId { get; set; }

        
        public DeleteOrderRequest()
        {
        }

        
        public DeleteOrderRequest(XDocument xml)
            : base(xml)
        {
        }

        
        public override string GetName()
        {
            return "delete-order-request";
        }

        public override IResponse GetResponse()
        {
            return new DeleteOrderResponse(id);
        }

        
        public override string ToString()
        {
            // The id travels in a production-id element, the same tag ContinueProductionRequest
            // uses, so Parse below must look up that exact name.
            return new XElement("request",
                                new XAttribute("name", GetName()),
                                new XAttribute("id", id),
                                new XElement("production-id", ProductionId)).ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                // A missing element or non-numeric text throws inside the try; the exception is
                // logged and swallowed, so the caller gets no signal and ProductionId stays as it
                // was.
                ProductionId = Convert.ToInt32(xml.Element("request").Element("production-id").Value);
            }
            catch (Exception e)
            {
                Util.log.Error(e, "FAILED! Exception!");
            }
        }
    }
}
