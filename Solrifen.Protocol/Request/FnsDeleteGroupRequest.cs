/*
 * Carries a group id and an initiator id as one XML request. ToString writes both as child
 * elements, Parse reads them back by element name, and GetResponse creates an
 * FnsDeleteGroupResponse with the same id.
 */
using System;
using System.Xml.Linq;
using Solrifen.Log;
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Response;

namespace Solrifen.Protocol.Request
{
    public class FnsDeleteGroupRequest : BasicRequest
    {
        
        public int GroupId { get; set; }

        
        public int InitiatorId { get; set; }

        public FnsDeleteGroupRequest()
        {
            
        }

        public FnsDeleteGroupRequest(XDocument xml)
            : base(xml)
        {
            
        }
        
        public override string GetName()
        {
            return "fns-delete-group-request";
        }

        public override IResponse GetResponse()
        {
            return new FnsDeleteGroupResponse(id);
        }

        public override string ToString()
        {
            // initiator-id is written before group-id while Parse reads group-id first; lookups go
            // by name, so child order in the XML does not matter.
            return new XElement("request",
                                new XAttribute("name", GetName()),
                                new XAttribute("id", id),
                                new XElement("initiator-id", InitiatorId),
                                new XElement("group-id", GroupId)).ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                // If this line throws, for example because group-id is missing, the next line
                // never runs and InitiatorId keeps its prior value even when initiator-id is
                // present.
                GroupId = Convert.ToInt32(xml.Element("request").Element("group-id").Value);
                InitiatorId = Convert.ToInt32(xml.Element("request").Element("initiator-id").Value);
            }
            catch (Exception e)
            {
                Util.log.Error(e, "FAILED! Exception!");
            }
        }
    }
}
