/*
 * Turns a reply with a boolean result and a description into XML and reads it back. Both values
 * sit inside a result element. Parse takes the first element with each name anywhere in the
 * document.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Solrifen.Log;

namespace Solrifen.Protocol.Response
{
    public class FnsCancelFileResponse : BasicResponse
    {
        public string Description { get; set; }

        public FnsCancelFileResponse(string id) : base(id)
        {
        }

        public FnsCancelFileResponse(XDocument xml) : base(xml)
        {
        }
        public override string GetName() { return "fns-cancel-file-response"; }

        public override string ToString()
        {
            // A null Description is written as <description />, and Parse then reads it back as an
            // empty string, not null.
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
                // If return-value is missing, First throws before either property is set; the
                // catch only logs, so both keep their previous values.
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
