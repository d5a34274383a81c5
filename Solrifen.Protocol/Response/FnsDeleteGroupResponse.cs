/*
 * Converts a reply made of a boolean result and a description to XML and back. ToString nests both
 * under result inside a response element. Parse locates them by name at any depth.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Solrifen.Log;

namespace Solrifen.Protocol.Response
{
    public class FnsDeleteGroupResponse : BasicResponse
    {
        public string Description { get; set; }

        public FnsDeleteGroupResponse(string id) : base(id)
        {
        }

        public FnsDeleteGroupResponse(XDocument xml) : base(xml)
        {
        }
        public override string GetName() { return "fns-delete-group-response"; }

        public override string ToString()
        {
            // Lower-casing gives "true" or "false", which Convert.ToBoolean parses without regard
            // to case.
            return
                new XElement("response",
                    new XAttribute("name", GetName()),
                    new XAttribute("id", id),
                    new XElement("result",new[]
                    {
                        new XElement("return-value", Result.ToString().ToLower()),
                        new XElement("description", Description)
                    }))
                    .ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                // A missing element makes First throw. The exception is logged rather than
                // rethrown, so callers see only the properties set before the failure.
                Result = Convert.ToBoolean(xml.Descendants("return-value").First().Value);
                Description = xml.Descendants("description").First().Value;
            }
            catch (Exception ex)
            {
                Util.log.Error(ex, "FATAL! Exception!");
            }
        }
    }
}
