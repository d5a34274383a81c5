/*
 * Requests creation of a named group with a list of rights, on behalf of an initiator. The rights
 * are written as an fns-rights element holding each RightInfo's XML. Parse reads them back from
 * the fns-right children through RightInfo.Parse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Logic;
using Solrifen.Protocol.Response;

namespace Solrifen.Protocol.Request
{
    public class FnsCreateGroupRequest : BasicRequest
    {
        public int InitiatorId { get; set; }
        public List<RightInfo> Rights { get; set; }
        public string GroupName { get; set; }

        public FnsCreateGroupRequest()
        {
            // The XML constructor does not set Rights in its body; on that path Parse assigns the
            // list.
            Rights = new List<RightInfo>();
        }

        public FnsCreateGroupRequest(XDocument xml)
            : base(xml)
        {

        }

        public override string GetName()
        {
            return "fns-create-group-request";
        }

        public override IResponse GetResponse()
        {
            return new FnsCreateGroupResponse(id);
        }

        public override string ToString()
        {
            var msg = new XElement("request",
                new XAttribute("name", GetName()),
                new XAttribute("id", id),
                new XElement("initiator-id", InitiatorId),
                new XElement("group-name", GroupName),
                new XElement("fns-rights", Rights.Select(x => x.ToXml()))
                );

            return msg.ToString();
        }

        protected override void Parse(XDocument xml)
        {
            // Rights is reset before the try so that it is a list even when parsing fails early,
            // for example on a missing initiator-id.
            Rights = new List<RightInfo>();

            try
            {
                InitiatorId = Convert.ToInt32(xml.Element("request").Element("initiator-id").Value);
                GroupName = xml.Element("request").Element("group-name").Value;
                // The rights are looked up under the document root, whatever its name, while the
                // other fields require a root named request. A missing fns-rights element throws,
                // which leaves Rights empty.
                var elements = xml.Root.Element("fns-rights").Elements("fns-right").ToList();
                Rights.AddRange(elements.Select(x => RightInfo.Parse(x)));
            }
            catch (Exception ex)
            {
                Log.Util.log.Error(ex, "FAILED! Exception!");
            }
        }
    }
}
