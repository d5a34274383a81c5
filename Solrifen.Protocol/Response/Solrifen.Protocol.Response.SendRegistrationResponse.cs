/*
 * Serializes and parses a reply made of a boolean result and a description text. ToString nests
 * both under result in a response element, with the name attribute taken from GetName. Parse finds
 * each value by name anywhere in the document.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Solrifen.Log;

namespace Solrifen.Protocol.Response
{
    public class FnsSendRegistrationResponse : BasicResponse
    {
        public string Description { get; set; }

        public FnsSendRegistrationResponse(string id)
            : base(id)
        {
        }

        public FnsSendRegistrationResponse(XDocument xml)
            : base(xml)
        {
        }
        public override string GetName() { return "fns-send_registration-response"; }

        public override string ToString()
        {
            // A null Description yields <description />, which Parse reads back as an empty
            // string.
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
                // If return-value is missing or holds text other than true or false, this throws
                // before any assignment; the catch logs it, and both properties keep their
                // previous values.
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
