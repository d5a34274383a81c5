/*
 * Carries a user id and an initiator id as an XML request. ToString writes both children, Parse
 * reads them back by name, and GetResponse creates an FnsDeleteUserResponse that shares this
 * request's id.
 */
using System;
using System.Xml.Linq;
using Solrifen.Log;
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Response;

namespace Solrifen.Protocol.Request
{

    public class FnsDeleteUserRequest : BasicRequest
    {
        
        public int InitiatorId { get; set; }

        
        public int UserId { get; set; }

        
        public FnsDeleteUserRequest()
        {
            
        }

        
        public FnsDeleteUserRequest(XDocument xml)
            : base(xml)
        {
            
        }

        
        public override string GetName()
        {
            return "fns-delete-user-request";
        }

        
        public override IResponse GetResponse()
        {
            return new FnsDeleteUserResponse(id);
        }

        
        public override string ToString()
        {
            // For UserId 5 and InitiatorId 2, the output has a user-id child containing 5 followed
            // by an initiator-id child containing 2, both under the request element.
            return new XElement("request",
                                new XAttribute("name", GetName()),
                                new XAttribute("id", id),
                                new XElement("user-id", UserId),
                                new XElement("initiator-id", InitiatorId)).ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                // initiator-id is read first, so if it is missing or not a number, UserId is never
                // set; the exception is only logged.
                InitiatorId = Convert.ToInt32(xml.Element("request").Element("initiator-id").Value);
                UserId = Convert.ToInt32(xml.Element("request").Element("user-id").Value);
            }
            catch (Exception e)
            {
                Util.log.Error(e, "FAILED! Exception!");
            }
        }
    }
}
