/*
 * Carries only an initiator id as an XML request. Parse fills InitiatorId from the initiator-id
 * child, and GetResponse creates an FnsGetRightsResponse with this request's id.
 */
using System;
using System.Xml.Linq;
using Solrifen.Log;
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Response;

namespace Solrifen.Protocol.Request
{

    public class FnsGetRightsRequest : BasicRequest
    {
        
        public int InitiatorId { get; set; }

        public FnsGetRightsRequest()
        {
            
        }

        public FnsGetRightsRequest(XDocument xml)
            : base(xml)
        {
        }


        public override string GetName()
        {
            return "fns-get-rights-request";
        }

        public override IResponse GetResponse()
        {
            return new FnsGetRightsResponse(id);
        }

        public override string ToString()
        {
            // Produces a request element with name and id attributes and a single initiator-id
            // child.
            return new XElement("request",
                                new XAttribute("name", GetName()),
                                new XAttribute("id", id),
                                new XElement("initiator-id", InitiatorId)).ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                // A missing element or a bad number throws, gets logged, and leaves InitiatorId at
                // its earlier value, which is 0 for an instance built from XML.
                InitiatorId = Convert.ToInt32(xml.Element("request").Element("initiator-id").Value);
            }
            catch (Exception e)
            {
                Util.log.Error(e, "FAILED! Exception!");
            }
        }
    }
}
