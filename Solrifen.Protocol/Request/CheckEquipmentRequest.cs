/*
 * Describes a piece of equipment to be checked, by name, type code, IP address and port, and
 * converts it to and from a request element. GetResponse returns a CheckEquipmentResponse with the
 * same id.
 */
using System;
using System.Xml.Linq;
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Response;

namespace Solrifen.Protocol.Request
{
    public class CheckEquipmentRequest : BasicRequest
    {
        public string Ip { get; set; }
        public string EquipmentName { get; set; }
        public int Port { get; set; }
        /// <summary>
        /// Written as a decimal number, so 3 becomes
        /// &lt;equipment-type&gt;3&lt;/equipment-type&gt;. Parse reads it back with Convert.ToByte,
        /// so a value such as 300 throws OverflowException.
        /// </summary>
        public byte EquipmentType { get; set; }

        public CheckEquipmentRequest() { }

        public CheckEquipmentRequest(XDocument xml)
            : base(xml)
        {

        }

        public override string GetName()
        {
            return "check-equipment-request";
        }

        public override IResponse GetResponse()
        {
            return new CheckEquipmentResponse(id);
        }

        public override string ToString()
        {
            // A null EquipmentName or Ip produces an empty element, which Parse reads back as an
            // empty string rather than null.
            var msg = new XElement("request",
                                new XAttribute("name", GetName()),
                                new XAttribute("id", id),
                                new XElement("equipment-name", this.EquipmentName),
                                new XElement("equipment-type", this.EquipmentType),
                                new XElement("ip", this.Ip),
                                new XElement("port", this.Port)
                                );
            return msg.ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                // The strings are assigned before the numbers are converted. A port such as "80a"
                // therefore leaves the name and IP set but Port and EquipmentType unchanged, and
                // the exception is logged, not rethrown.
                EquipmentName = xml.Element("request").Element("equipment-name").Value;
                Ip = xml.Element("request").Element("ip").Value;
                Port = Convert.ToInt32(xml.Element("request").Element("port").Value);
                EquipmentType= Convert.ToByte(xml.Element("request").Element("equipment-type").Value);
            }
            catch (Exception ex)
            {
                Log.Util.log.Error(ex, "FAILED! Exception!");
            }
        }
    }
}
