/*
 * Carries a shipment id as an XML request. ToString writes a shipment-id child, Parse reads it
 * back into ShipmentId, and GetResponse creates a ShipmentCompletedErpResponse that shares this
 * request's id.
 */
using System;
using System.Xml.Linq;
using Solrifen.Log;
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Response;

namespace Solrifen.Protocol.Request
{

    public class ShipmentCompletedErpRequest : BasicRequest
    {
        
        public int ShipmentId { get; set; }

        public ShipmentCompletedErpRequest()
        {
        }

        
        public ShipmentCompletedErpRequest(XDocument xml)
            : base(xml)
        {
            
        }

        
        public override string GetName()
        {
            // Uses underscores, the same style as the samples request; the exact string is what
            // goes into the name attribute.
            return "shipment_completed_erp_request";
        }

        public override IResponse GetResponse()
        {
            return new ShipmentCompletedErpResponse(id);
        }

        
        public override string ToString()
        {
            return new XElement("request",
                                new XAttribute("name", GetName()),
                                new XAttribute("id", id),
                                new XElement("shipment-id", ShipmentId)).ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                // A non-numeric or out-of-range value throws inside the try. The exception is
                // logged and not rethrown, so ShipmentId keeps its earlier value.
                ShipmentId = Convert.ToInt32(xml.Element("request").Element("shipment-id").Value);
            }
            catch (Exception e)
            {
                Util.log.Error(e, "FATAL! Exception!");
            }
        }
    }
}
