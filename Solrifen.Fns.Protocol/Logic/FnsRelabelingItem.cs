/*
 * One relabeling pair, written as a detail element with old_sgtin and then new_sgtin; null values
 * give empty elements.
 */
using System.Xml.Linq;

namespace Solrifen.Fns.Protocol.Logic
{
    public class FnsRelabelingItem
    {
        public string old_sgtin { get; set; }
        public string new_sgtin { get; set; }

        public XElement ToXml()
        {
            XElement xe = new XElement("detail");
            xe.Add(new XElement("old_sgtin",old_sgtin));
            xe.Add(new XElement("new_sgtin", new_sgtin));
            return xe;
        }
    }
}
