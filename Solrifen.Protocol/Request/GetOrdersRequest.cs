/*
 * Carries one ERP id, and serialization and parsing mirror each other around the erp-id child of
 * the request element.
 */
using Solrifen.Log;
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Response;
using System;
using System.Xml.Linq;

namespace Solrifen.Protocol.Request
{
    public class GetOrdersRequest : BasicRequest
    {
        public int ErpId { get; set; }

        public GetOrdersRequest()
        {
        }

        public GetOrdersRequest(XDocument xml) : base(xml)
        {
        }

        public override string GetName()
        {
            return "get-orders-request";
        }

        /// <summary>
        /// For ErpId 3, gives a request element with name get-orders-request, the base id, and an
        /// erp-id child holding 3.
        /// </summary>
        public override string ToString()
        {
            return new XElement("request",
                new XAttribute("name", GetName()),
                new XAttribute("id", id),
                new XElement("erp-id", ErpId))
                .ToString();
        }

        public override IResponse GetResponse()
        {
            return new GetOrdersResponse(id);
        }

        /// <summary>
        /// Failure to find or convert erp-id is only logged, so the request still exists with ErpId
        /// 0.
        /// </summary>
        protected override void Parse(XDocument xml)
        {
            try
            {
                ErpId = Convert.ToInt32(xml.Element("request").Element("erp-id").Value);
            }
            catch (Exception e)
            {
                Util.log.Error(e, "FAILED! Exception!");
            }
        }
    }
}
