/*
 * Carries an equipment id and an article name as an XML request, with the same element layout as
 * the aggregation-level request. GetResponse creates a GetArticleFieldsResponse that shares this
 * request's id.
 */
using System;
using System.Xml.Linq;
using Solrifen.Log;
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Response;

namespace Solrifen.Protocol.Request
{

    public class GetArticleFieldsRequest : BasicRequest
    {
        
        public int EquipmentId { get;set;}
        public string ArticleName { get; set; }

        public GetArticleFieldsRequest()
        {
        }

        
        public GetArticleFieldsRequest(XDocument xml)
            : base(xml)
        {

        }

        
        public override string GetName()
        {
            return "get-article-fields-request";
        }

        public override IResponse GetResponse()
        {
            return new GetArticleFieldsResponse(id);
        }

        
        public override string ToString()
        {
            // A null ArticleName is written as an empty article-name element and reads back as "".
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
                // A failure here, such as "abc" giving FormatException, skips the article-name
                // read below. It is logged and not rethrown.
                EquipmentId = Convert.ToInt32(xml.Element("request").Element("equipment-id").Value);
                ArticleName = xml.Element("request").Element("article-name").Value;
            }
            catch (Exception e)
            {
                Util.log.Error(e, "FAILED! Exception!");
            }
        }
    }
}
