/*
 * Carries one production id in a production-id child, written by ToString and read back by Parse
 * when the request is built from XML.
 */
using Solrifen.Log;
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Response;
using System;
using System.Xml.Linq;

namespace Solrifen.Protocol.Request
{
    public class InterruptProductionRequest : BasicRequest
    {
        public int ProductionId { get; set; }

        public InterruptProductionRequest()
        {
        }

        public InterruptProductionRequest(XDocument xml) : base(xml)
        {
        }

        public override string GetName()
        {
            return "interrupt-production-request";
        }

        public override IResponse GetResponse()
        {
            // Pairs the response with this request through the shared id.
            return new InterruptProductionResponse(id);
        }

        public override string ToString()
        {
            return new XElement("request",
                new XAttribute("name", GetName()),
                new XAttribute("id", id),
                new XElement("production-id", ProductionId))
                .ToString();
        }

        /// <summary>
        /// Reads only the child of the root request element; a missing or non-numeric value is
        /// logged at error level and ProductionId stays 0, while construction still succeeds.
        /// </summary>
        protected override void Parse(XDocument xml)
        {
            try
            {
                ProductionId = Convert.ToInt32(xml.Element("request").Element("production-id").Value);
            }
            catch (Exception e)
            {
                Util.log.Error(e, "FATAL! Exception!");
            }
        }
    }
}
