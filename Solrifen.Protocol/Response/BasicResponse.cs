using Solrifen.Protocol.Interfaces;
using System.Linq;
using System.Xml.Linq;

namespace Solrifen.Protocol.Response
{
    /// <summary>
    /// Base for replies that holds the reply id and Result. The XML constructor takes id from the
    /// first response element, then calls the subclass Parse before any subclass constructor body
    /// runs.
    /// </summary>
    public abstract class BasicResponse : IResponse
    {
        protected string id;

        public bool Result { get; set; }

        public abstract string GetName();

        public abstract override string ToString();

        public BasicResponse(string id)
        {
            this.id = id;
        }

        public BasicResponse(XDocument xml)
        {
            id = xml.Descendants("response").First().Attribute("id").Value;
            Parse(xml);
        }

        protected abstract void Parse(XDocument xml);

    }
}
