/*
 * Represents a request to add a piece of equipment by its numeric id. ToString writes it as a
 * request element, Parse reads the id back from the same layout, and GetResponse builds the
 * matching AddEquipmentResponse with the same id.
 */
using System;
using System.Xml.Linq;
using Solrifen.Protocol.Interfaces;

namespace Solrifen.Protocol.Request
{
    public class AddEquipmentRequest : BasicRequest
    {
        public int EquipmentId { get; set; }

        public AddEquipmentRequest() { }

        public AddEquipmentRequest(XDocument xml)
            : base(xml)
        {

        }

        public override string GetName()
        {
            return "add-equipment-request";
        }

        public override IResponse GetResponse()
        {
            // Passing this request's id means the request and its response carry the same id
            // attribute.
            return new Response.AddEquipmentResponse(id);
        }

        public override string ToString()
        {
            var msg = new XElement("request",
                                new XAttribute("name", GetName()),
                                new XAttribute("id", id),
                                new XElement("equipment-id", this.EquipmentId));

            return msg.ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                // A missing request or equipment-id element throws NullReferenceException, and
                // non-numeric text throws FormatException. Both are caught and logged below, so
                // EquipmentId stays unchanged.
                EquipmentId = Convert.ToInt32(xml.Element("request").Element("equipment-id").Value);
            }
            catch (Exception ex)
            {
                Log.Util.log.Error(ex, "FAILED! Exception!");
            }
        }
    }
}
