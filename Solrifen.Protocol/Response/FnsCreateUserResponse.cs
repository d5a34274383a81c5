/*
 * Serializes and parses a reply with a boolean result, a description and an integer user id. The
 * user-id element is written as a sibling of result. Parse reads all three by name from anywhere
 * in the document.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Solrifen.Log;

namespace Solrifen.Protocol.Response
{
    public class FnsCreateUserResponse : BasicResponse
    {
        public int UserId { get; set; }
        public string Description { get; set; }

        public FnsCreateUserResponse(string id) : base(id)
        {
        }

        public FnsCreateUserResponse(XDocument xml) : base(xml)
        {
        }
        public override string GetName() { return "fns-create-user-response"; }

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
                    new XElement("user-id",UserId)
                    )
                    .ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                Result = Convert.ToBoolean(xml.Descendants("return-value").First().Value);
                Description = xml.Descendants("description").First().Value;
                // The reads run in order, so a failure here still leaves Result and Description
                // filled. For example, <user-id>abc</user-id> makes Convert.ToInt32 throw, the
                // exception is logged, and UserId is not changed.
                UserId = Convert.ToInt32(xml.Descendants("user-id").First().Value);
            }
            catch (Exception ex)
            {
                Util.log.Error(ex, "FATAL! Exception!");
            }
        }
    }
}
