/*
 * Serializes and parses a reply made of a boolean result and a description text. ToString nests
 * both inside a result element under response. Parse finds them by element name anywhere in the
 * document.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Solrifen.Log;

namespace Solrifen.Protocol.Response
{
    public class FnsAddUser2GroupResponse : BasicResponse
    {
        public string Description { get; set; }

        public FnsAddUser2GroupResponse(string id) : base(id)
        {
        }

        public FnsAddUser2GroupResponse(XDocument xml) : base(xml)
        {
        }
        public override string GetName() { return "fns-add-user-group-response"; }

        public override string ToString()
        {
            // Result is written in lower case as "true" or "false". Convert.ToBoolean in Parse
            // accepts this, so ToString output parses back to the same Result.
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
                Result = Convert.ToBoolean(xml.Descendants("return-value").First().Value);
                // This runs after Result is set, so a missing description element throws, gets
                // logged, and leaves Result parsed while Description is unchanged.
                Description = xml.Descendants("description").First().Value;
            }
            catch (Exception ex)
            {
                Util.log.Error(ex, "FATAL! Exception!");
            }
        }
    }
}
