/*
 * Carries an equipment id and an article name as an XML request. ToString writes both children,
 * Parse reads them back by name, and GetResponse creates a GetAggregationLevelListResponse that
 * shares this request's id.
 */
using System;
using System.Xml.Linq;
using Solrifen.Log;
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Response;

namespace Solrifen.Protocol.Request
{

    public class GetAggregationLevelListRequest : BasicRequest
    {
        
        public int EquipmentId { get;set;}
        public string ArticleName { get; set; }

        public GetAggregationLevelListRequest()
        {
        }

        
        public GetAggregationLevelListRequest(XDocument xml)
            : base(xml)
        {

        }

        
        public override string GetName()
        {
            return "get-aggregation-level-list-request";
        }

        public override IResponse GetResponse()
        {
            return new GetAggregationLevelListResponse(id);
        }

        
        public override string ToString()
        {
            // A null ArticleName is written as an empty article-name element.
            return new XElement("request",
                                new XAttribute("name", GetName()),
                                new XAttribute("id", id),
                                new XElement("equipment-id", EquipmentId),
                                new XElement("article-name", ArticleName)).ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                // EquipmentId is converted first. If that fails, ArticleName is never read and the
                // exception is only logged.
                EquipmentId = Convert.ToInt32(xml.Element("request").Element("equipment-id").Value);
                // The article name is taken as raw text, so an empty element yields "" and
                // surrounding whitespace is kept.
                ArticleName = xml.Element("request").Element("article-name").Value;
            }
            catch (Exception e)
            {
                Util.log.Error(e, "FAILED! Exception!");
            }
        }
    }
}
