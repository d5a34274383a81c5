/*
 * Asks for a line's status by equipment id: ToString writes it as a request element, and the XML
 * constructor reads it back through Parse.
 */
using Solrifen.Log;
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Response;
using System;
using System.Xml.Linq;

namespace Solrifen.Protocol.Request
{
    public class GetLineStatusRequest : BasicRequest
    {
        public int EquipmentId { get; set; }

        public GetLineStatusRequest()
        {
        }

        public GetLineStatusRequest(XDocument xml) : base(xml)
        {
        }

        public override string GetName()
        {
            return "get-line-status-request";
        }

        public override IResponse GetResponse()
        {
            // The response takes this request's id, so both carry the same id.
            return new GetLineStatusResponse(id);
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
        /// Needs request as the root element; a missing, non-numeric or out-of-range equipment-id
        /// is logged rather than thrown, and leaves EquipmentId at 0.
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
