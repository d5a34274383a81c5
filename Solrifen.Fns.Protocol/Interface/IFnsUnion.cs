/*
 * Same shape as IFnsReciever: one method that returns an XElement.
 */
using System.Xml.Linq;

namespace Solrifen.Fns.Protocol.Interface
{
    public interface IFnsUnion
    {
        XElement ToXml();
    }
}
