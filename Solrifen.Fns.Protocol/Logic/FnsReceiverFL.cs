/*
 * Receiver given by inn alone, rendered as an fl element with a single inn child.
 */
using Solrifen.Fns.Protocol.Interface;
using System.Xml.Linq;

namespace Solrifen.Fns.Protocol.Logic
{
    public class FnsReceiverFL : IFnsReciever
    {
        public string inn { get; set; }

        public XElement ToXml()
        {
            return new XElement("fl", new XElement("inn", inn));
        }

    }
}
