/*
 * Carries one equipment id as an XML request. ToString and Parse write and read the same
 * equipment-id child, and GetResponse creates a DeleteEquipmentResponse with this request's id.
 */
using System;
using System.Xml.Linq;
using Solrifen.Log;
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Response;

namespace Solrifen.Protocol.Request
{

    public class DeleteEquipmentRequest : BasicRequest
    {
        
        public int EquipmentId { get; set; }

        
        public DeleteEquipmentRequest()
        {
        }

        
        public DeleteEquipmentRequest(XDocument xml)
            : base(xml)
        {
        }

        
        public override string GetName()
        {
            // This string goes out as the name attribute in ToString, so changing it changes the
            // XML that is written.
            return "delete-equipment-request";
        }

        
        public override IResponse GetResponse()
        {
            return new DeleteEquipmentResponse(id);
        }

        
        public override string ToString()
        {
            return new XElement("request",
                                new XAttribute("name", GetName()),
                                new XAttribute("id", id),
                                new XElement("equipment-id", EquipmentId)).ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                // "15" parses to 15. A value beyond int range, such as "3000000000", throws
                // OverflowException, which is only logged, so EquipmentId keeps its prior value.
                EquipmentId = Convert.ToInt32(xml.Element("request").Element("equipment-id").Value);
            }
            catch (Exception e)
            {
                Util.log.Error(e, "FAILED! Exception!");
            }
        }
    }
}
