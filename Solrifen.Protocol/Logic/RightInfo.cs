/*
 * Maps a right code and its description to and from an fns-right element; Parse expects that
 * element itself and throws NullReferenceException when a right or description child is missing.
 */
using System.Xml.Linq;

namespace Solrifen.Protocol.Logic
{
    public class RightInfo
    {
        public string Right { get; set; }
        public string Description { get; set; }

        public XElement ToXml()
        {
            return new XElement("fns-right",
                    new XElement("right", Right),
                    new XElement("description", Description));
        }

        public static RightInfo Parse(XElement x)
        {
            return new RightInfo
            {
                Right = x.Element("right").Value,
                Description = x.Element("description").Value
            };
        }
    }
}
