/*
 * Carries an equipment id and an order name, written as request children by ToString and read back
 * by the XML constructor through Parse.
 */
using Solrifen.Log;
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Response;
using System;
using System.Xml.Linq;

namespace Solrifen.Protocol.Request
{
    public class GetSerialNumbersStatisticsRequest : BasicRequest
    {
        public string OrderName { get; set; }

        public int EquipmentId { get; set; }

        public GetSerialNumbersStatisticsRequest()
        {
        }

        public GetSerialNumbersStatisticsRequest(XDocument xml) : base(xml)
        {
        }

        public override string GetName()
        {
            return "get-serial-numbers-statistics-request";
        }

        public override IResponse GetResponse()
        {
            // The response reuses this request's id.
            return new GetSerialNumbersStatisticsResponse(id);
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

        /// <summary>
        /// The equipment id is read first; if it is missing or non-numeric, the exception is logged
        /// and OrderName is never read, so it stays null while EquipmentId stays 0.
        /// </summary>
        protected override void Parse(XDocument xml)
        {
            try
            {
                EquipmentId = Convert.ToInt32(xml.Element("request").Element("equipment-id").Value);
                // A missing order-name child throws NullReferenceException here, which is caught
                // below.
                OrderName = xml.Element("request").Element("order-name").Value;
            }
            catch (Exception e)
            {
                Util.log.Error(e, "FAILED! Exception!");
            }
        }
    }
}
