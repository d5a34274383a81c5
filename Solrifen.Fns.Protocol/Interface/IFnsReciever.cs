/*
 * Single member: returns this object's XML as an XElement.
 */
using System.Xml.Linq;

namespace Solrifen.Fns.Protocol.Interface
{
    public interface IFnsReciever
    {
        XElement ToXml();
    }
}
