/*
 * Carries a request to add a user to a group, together with the id of the user who initiated it.
 * It maps these three ids to and from a request element named fns-add-user-group-request, and
 * GetResponse returns an FnsAddUser2GroupResponse with the same id.
 */
using System;
using System.Xml.Linq;
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Response;

namespace Solrifen.Protocol.Request
{
    public class FnsAddUser2GroupRequest : BasicRequest
    {
        public int InitiatorId { get; set; }
        public int UserId { get; set; }
        public int GroupId { get; set; }

        public FnsAddUser2GroupRequest() { }

        public FnsAddUser2GroupRequest(XDocument xml)
            : base(xml)
        {

        }

        public override string GetName()
        {
            // The wire name drops the "2" found in the class name. ResponseParser matches the
            // reply as fns-add-user-group-response.
            return "fns-add-user-group-request";
        }

        public override IResponse GetResponse()
        {
            return new FnsAddUser2GroupResponse(id);
        }

        public override string ToString()
        {
            var msg = new XElement("request",
                new XAttribute("name", GetName()),
                new XAttribute("id", id),
                new XElement("user-id", UserId),
                new XElement("group-id", GroupId),
                new XElement("initiator-id", InitiatorId)
                );

            return msg.ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                // The ids are read in the order user, initiator, group, and the first missing or
                // non-numeric element stops parsing. A bad initiator-id therefore leaves UserId
                // set but InitiatorId and GroupId unchanged.
                UserId = Convert.ToInt32(xml.Element("request").Element("user-id").Value);
                InitiatorId = Convert.ToInt32(xml.Element("request").Element("initiator-id").Value);
                GroupId = Convert.ToInt32(xml.Element("request").Element("group-id").Value);
            }
            catch (Exception ex)
            {
                Log.Util.log.Error(ex, "FAILED! Exception!");
            }
        }
    }
}
