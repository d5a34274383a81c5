/*
 * Carries one equipment id in an equipment-id child, with ToString producing the request element
 * and the XML constructor reading it back through Parse.
 */
using Solrifen.Log;
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Response;
using System;
using System.Xml.Linq;

namespace Solrifen.Protocol.Request
{
    public class UpdateEquipmentRequest : BasicRequest
    {
        public int EquipmentId { get; set; }

        public UpdateEquipmentRequest()
        {
        }

        public UpdateEquipmentRequest(XDocument xml) : base(xml)
        {
        }

        public override string GetName()
        {
            return "update-equipment-request";
        }

        public override IResponse GetResponse()
        {
            // Passes the shared id so the response answers this request.
            return new UpdateEquipmentResponse(id);
        }

        public override string ToString()
        {
            return new XElement("request",
                new XAttribute("name", GetName()),
                new XAttribute("id", id),
                new XElement("equipment-id", EquipmentId))
                .ToString();
        }

        /// <summary>
        /// Looks only under a root request element; a nested request, a missing child or
        /// non-numeric text is logged and leaves EquipmentId at 0.
        /// </summary>
        protected override void Parse(XDocument xml)
        {
            try
            {
                EquipmentId = Convert.ToInt32(xml.Element("request").Element("equipment-id").Value);
            }
            catch (Exception e)
            {
                Util.log.Error(e, "FAILED! Exception!");
            }
        }
    }
}
