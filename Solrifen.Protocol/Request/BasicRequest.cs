/*
 * Base for the request classes: it gives each request an id and fixes the order in which an
 * incoming XML request is read.
 */
using Solrifen.Protocol.Interfaces;
using System;
using System.Linq;
using System.Xml.Linq;

namespace Solrifen.Protocol.Request
{
    public abstract class BasicRequest : IRequest
    {
        protected string id;
        public string Id { get { return id; } }

        public abstract string GetName();
        public abstract IResponse GetResponse();
        public abstract override string ToString();
        protected abstract void Parse(XDocument xml);

        public BasicRequest()
        {
            id = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Reads the id from the first request element before calling the subclass Parse, which
        /// runs before the subclass constructor body; a missing request element or id attribute
        /// throws out of here.
        /// </summary>
        public BasicRequest(XDocument xml)
        {
            id = xml
                .Descendants("request")
                .First()
                .Attribute("id")
                .Value;

            Parse(xml);
        }
    }
}
