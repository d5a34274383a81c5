/*
 * Carries a group's id, name, initiator id and a list of rights as an XML request. ToString nests
 * each right's ToXml output under an fns-rights element. Parse rebuilds the list by passing each
 * fns-right child to RightInfo.Parse. GetResponse creates an FnsUpdateGroupResponse with the same
 * id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Solrifen.Log;
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Logic;
using Solrifen.Protocol.Response;

namespace Solrifen.Protocol.Request
{

    public class FnsUpdateGroupRequest : BasicRequest
    {
        
        public int GroupId { get; set; }

        
        public int InitiatorId { get; set; }

        
        public List<RightInfo> Rights { get; set; }

        public string GroupName { get; set; }

        public FnsUpdateGroupRequest()
        {
            // Only the parameterless constructor creates the list, so Rights.Select in ToString
            // has a list to work on for a request built in code.
            Rights = new List<RightInfo>();
        }

        
        public FnsUpdateGroupRequest(XDocument xml)
            : base(xml)
        {
        }

        
        public override string GetName()
        {
            return "fns-update-group-request";
        }

        
        public override IResponse GetResponse()
        {
            return new FnsUpdateGroupResponse(id);
        }

        
        public override string ToString()
        {
            // A null GroupName produces an empty group-name element, and an empty Rights list
            // produces an empty fns-rights element.
            return new XElement("request",
                                new XAttribute("name", GetName()),
                                new XAttribute("id", id),
                                new XElement("initiator-id", InitiatorId),
                                new XElement("group-id", GroupId),
                                new XElement("group-name", GroupName),
                                new XElement("fns-rights",
                                             Rights.Select(x => x.ToXml()))).ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                // The list is replaced before any reads, so rights from an earlier parse never mix
                // with the new ones.
                Rights = new List<RightInfo>();
                GroupId = Convert.ToInt32(xml.Element("request").Element("group-id").Value);
                InitiatorId = Convert.ToInt32(xml.Element("request").Element("initiator-id").Value);
                // Unlike the int fields, the name is taken as raw text with no conversion; an
                // empty element gives "".
                GroupName = xml.Element("request").Element("group-name").Value;
                // The rights are found under xml.Root, the document's root element whatever its
                // name, whereas the other fields go through Element("request"). A missing
                // fns-rights element throws here, and the catch logs it.
                List<XElement> xleRights = xml.Root.Element("fns-rights").Elements("fns-right").ToList();
                Rights.AddRange(xleRights.Select(x => RightInfo.Parse(x)));
            }
            catch (Exception e)
            {
                Util.log.Error(e, "FAILED! Exception!");
            }
        }
    }
}
