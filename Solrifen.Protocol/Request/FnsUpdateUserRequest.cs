/*
 * Carries a user id and an initiator id as an XML request. ToString and Parse use the user-id and
 * initiator-id child names, and GetResponse creates an FnsUpdateUserResponse that shares this
 * request's id.
 */
using System;
using System.Xml.Linq;
using Solrifen.Log;
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Response;

namespace Solrifen.Protocol.Request
{

    public class FnsUpdateUserRequest : BasicRequest
    {
        
        public int UserId { get; set; }

        
        public int InitiatorId { get; set; }

        public FnsUpdateUserRequest()
        {
            
        }

        
        public FnsUpdateUserRequest(XDocument xml)
            : base(xml)
        {
            
        }

        
        public override string GetName()
        {
            return "fns-update-user-request";
        }

        
        public override IResponse GetResponse()
        {
            return new FnsUpdateUserResponse(id);
        }

        
        public override string ToString()
        {
            // For UserId 9 and InitiatorId 1, this writes user-id 9 and then initiator-id 1 under
            // the request element, with the name and id attributes on it.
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
                // user-id is read first, so a failure there leaves InitiatorId unset. Exceptions
                // end in the log and are not passed to the caller.
                UserId = Convert.ToInt32(xml.Element("request").Element("user-id").Value);
                InitiatorId = Convert.ToInt32(xml.Element("request").Element("initiator-id").Value);
            }
            catch (Exception e)
            {
                Util.log.Error(e, "FAILED! Exception!");
            }
        }
    }
}
