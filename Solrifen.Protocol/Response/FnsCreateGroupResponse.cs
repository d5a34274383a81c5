/*
 * Serializes and parses a reply holding a boolean result, a description and an integer group id.
 * ToString places group-id beside the result element, not inside it. Parse still finds each value
 * by name anywhere in the document.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Solrifen.Log;

namespace Solrifen.Protocol.Response
{
    public class FnsCreateGroupResponse : BasicResponse
    {
        public int GroupId { get; set; }
        public string Description { get; set; }

        public FnsCreateGroupResponse(string id) : base(id)
        {
        }

        public FnsCreateGroupResponse(XDocument xml) : base(xml)
        {
        }
        public override string GetName() { return "fns-create-group-response"; }

        public override string ToString()
        {
            return
                new XElement("response",
                    new XAttribute("name", GetName()),
                    new XAttribute("id", id),
                    new XElement("result",new[]
                    {
                        new XElement("return-value", Result.ToString().ToLower()),
                        new XElement("description", Description)
                    }),
                    new XElement("group-id",GroupId)
                    )
                    .ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                Result = Convert.ToBoolean(xml.Descendants("return-value").First().Value);
                Description = xml.Descendants("description").First().Value;
                // This is read last. Convert.ToInt32 throws on empty or non-numeric text such as
                // "x"; the catch logs it, and Result and Description remain set while GroupId
                // keeps its previous value.
                GroupId = Convert.ToInt32(xml.Descendants("group-id").First().Value);
            }
            catch (Exception ex)
            {
                Util.log.Error(ex, "FATAL! Exception!");
            }
        }
    }
}
