/*
 * Maps a certificate's id and owner to and from a certificate element with id and owner children,
 * so ToXml output can be fed back to Parse.
 */
using System.Xml.Linq;

namespace Solrifen.Protocol.Logic
{
    public class Certificate
    {
        public string Id { get; set; }

        public string Owner { get; set; }

        public XElement ToXml()
        {
            return new XElement("certificate",
                    new XElement("id", Id),
                    new XElement("owner", Owner));
        }

        /// <summary>
        /// Expects the certificate element itself; a missing id or owner child throws
        /// NullReferenceException.
        /// </summary>
        public static Certificate Parse(XElement x)
        {
            return new Certificate
            {
                Id = x.Element("id").Value,
                Owner = x.Element("owner").Value
            };
        }
    }
}
