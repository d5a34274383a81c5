/*
 * Receiver given by inn and kpp, rendered as a ul element with both children; a null kpp still
 * writes an empty kpp element.
 */
using Solrifen.Fns.Protocol.Interface;
using System.Xml.Linq;

namespace Solrifen.Fns.Protocol.Logic
{
    public class FnsReceiverUL : IFnsReciever
    {
        public string inn { get; set; }
        public string kpp { get; set; }

        public XElement ToXml()
        {
            return new XElement("ul",
                new XElement("inn", inn),
                new XElement("kpp", kpp)
                );
        }

    }
}
