/*
 * Builds the reply that carries a version string. The id constructor and the Version property feed
 * ToString, which emits a response named get-version-response with result and version children.
 */
using System;
using System.Xml.Linq;

namespace Solrifen.Protocol.Response
{
    public class GetVersionResponse : BasicResponse
    {
        public GetVersionResponse(string id) : base(id)
        {
            
        }

        public GetVersionResponse(XDocument xml) : base(xml)
        {
            throw new NotImplementedException("method is not implemented");
        }

        protected override void Parse(XDocument xml)
        {
            throw new NotImplementedException("method is not implemented");
        }

        /// <summary>
        /// Version is written as the text of the version element; when it is null, the element is
        /// empty.
        /// </summary>
        public string Version { get; set; }

        public override string GetName()
        {
            return "get-version-response";
        }

        public override string ToString()
        {
            return new XElement(
                 "response",
                    new XAttribute("name", GetName()),
                    new XAttribute("id", id),
                    new XElement("result", 
                        new XElement("return-value", "ok")),
                    new XElement(
                        "version",
                        Version)
            ).ToString();
        }
    }
}
