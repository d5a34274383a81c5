/*
 * Adds nothing to SimpleResponse except its underscore-separated wire name,
 * shipment_completed_erp_response, which ResponseParser matches exactly.
 */
using System.Xml.Linq;

namespace Solrifen.Protocol.Response
{
    public class ShipmentCompletedErpResponse : SimpleResponse
    {
        public ShipmentCompletedErpResponse(string id)
            : base(id)
        {

        }

        public ShipmentCompletedErpResponse(XDocument xml)
            : base(xml)
        {

        }

        public override string GetName()
        {
            return "shipment_completed_erp_response";
        }
    }
}
