/*
 * Carries one production id, written as a production-id child by ToString and restored from XML by
 * Parse.
 */
using Solrifen.Log;
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Response;
using System;
using System.Xml.Linq;

namespace Solrifen.Protocol.Request
{
    public class StartProductionRequest : BasicRequest
    {
        public int ProductionId { get; set; }

        public StartProductionRequest()
        {
        }

        public StartProductionRequest(XDocument xml) : base(xml)
        {
        }

        public override string GetName()
        {
            return "start-production-request";
        }

        public override IResponse GetResponse()
        {
            // Shares this request's id with its response.
            return new StartProductionResponse(id);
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
        /// Only a production-id child of the root request element is read; if it is missing or
        /// non-numeric, the error is logged and ProductionId stays 0 while construction completes.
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
