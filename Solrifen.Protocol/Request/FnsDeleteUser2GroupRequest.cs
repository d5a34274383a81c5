/*
 * Carries a user id, a group id and an initiator id as one XML request. The name string differs
 * from the class name, and that string is what goes on the wire. ToString and Parse use the same
 * three element names, and GetResponse creates an FnsDeleteUser2GroupResponse with this id.
 */
using System;
using System.Xml.Linq;
using Solrifen.Log;
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Response;

namespace Solrifen.Protocol.Request
{

    public class FnsDeleteUser2GroupRequest : BasicRequest
    {
        
        public int InitiatorId { get; set; }

        
        public int UserId { get; set; }

        
        public int GroupId { get; set; }

        
        public FnsDeleteUser2GroupRequest()
        {
            
        }

        
        public FnsDeleteUser2GroupRequest(XDocument xml)
            : base(xml)
        {
            
        }

        
        public override string GetName()
        {
            // Written verbatim as the name attribute, so the receiving side sees this string and
            // not the class name.
            return "fns-delete-user-group-request";
        }

        
        public override IResponse GetResponse()
        {
            return new FnsDeleteUser2GroupResponse(id);
        }

        
        public override string ToString()
        {
            return new XElement("request",
                                new XAttribute("name", GetName()),
                                new XAttribute("id", id),
                                new XElement("user-id", UserId),
                                new XElement("group-id", GroupId),
                                new XElement("initiator-id", InitiatorId)).ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                // The three reads run in order user, initiator, group inside one try. A failure on
                // user-id, such as text "x", leaves InitiatorId and GroupId unread and at their
                // prior values; only the exception is logged.
                UserId = Convert.ToInt32(xml.Element("request").Element("user-id").Value);
                InitiatorId = Convert.ToInt32(xml.Element("request").Element("initiator-id").Value);
                GroupId = Convert.ToInt32(xml.Element("request").Element("group-id").Value);
            }
            catch (Exception e)
            {
                Util.log.Error(e, "FAILED! Exception!");
            }
        }
    }
}
