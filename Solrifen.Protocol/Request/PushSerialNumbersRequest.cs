/*
 * Carries an equipment id and an order name in the same child layout as the statistics request,
 * serialized by ToString and restored by Parse.
 */
using Solrifen.Log;
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Response;
using System;
using System.Linq;
using System.Xml.Linq;

namespace Solrifen.Protocol.Request
{
    public class PushSerialNumbersRequest : BasicRequest
    {
        public string OrderName { get; set; }

        public int EquipmentId { get; set; }

        public PushSerialNumbersRequest()
        {
        }

        public PushSerialNumbersRequest(XDocument xml) : base(xml)
        {
        }

        public override string GetName()
        {
            return "push-serial-numbers-request";
        }

        public override IResponse GetResponse()
        {
            return new PushSerialNumbersResponse(id);
        }

        public override string ToString()
        {
            return new XElement("request",
                new XAttribute("name", GetName()),
                new XAttribute("id", id),
                new XElement("equipment-id", EquipmentId),
                new XElement("order-name", OrderName))
                .ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                // Throws, and is logged below, when equipment-id is missing or non-numeric, which
                // skips both order-name reads.
                EquipmentId = Convert.ToInt32(xml.Element("request").Element("equipment-id").Value);
                OrderName = xml.Element("request").Element("order-name").Value;
                // Overwrites the direct-child value with the first order-name anywhere in the
                // document, in document order; it is reached only if the direct child exists,
                // since that lookup throws otherwise.
                OrderName = xml
                    .Descendants("order-name")
                    .First()
                    .Value;
            }
            catch (Exception e)
            {
                Util.log.Error(e, "FAILED! Exception!");
            }
        }
    }
}
