/*
 * Carries an equipment id as an XML request. ToString and Parse use the equipment-id child, and
 * GetResponse creates a GetArticleListResponse that shares this request's id.
 */
using System;
using System.Xml.Linq;
using Solrifen.Log;
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Response;

namespace Solrifen.Protocol.Request
{

    public class GetArticleListRequest : BasicRequest
    {
        
        public int EquipmentId { get;set;}

        public GetArticleListRequest()
        {
        }

        
        public GetArticleListRequest(XDocument xml)
            : base(xml)
        {
            
        }

        
        public override string GetName()
        {
            return "get-article-list-request";
        }

        
        public override IResponse GetResponse()
        {
            return new GetArticleListResponse(id);
        }

        
        public override string ToString()
        {
            // For EquipmentId 3, the request element gets one equipment-id child containing 3,
            // alongside its name and id attributes.
            return new XElement("request",
                                new XAttribute("name", GetName()),
                                new XAttribute("id", id),
                                new XElement("equipment-id", EquipmentId)).ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                // A missing element, non-numeric text or a value beyond int range throws. The
                // exception is logged and EquipmentId keeps its prior value.
                EquipmentId = Convert.ToInt32(xml.Element("request").Element("equipment-id").Value);
            }
            catch (Exception e)
            {
                Util.log.Error(e, "FAILED! Exception!");
            }
        }
    }
}
