/*
 * Order entry that wraps an FnsSsccDetail in a union element; details starts non-null, so ToXml
 * works on a new instance.
 */
using Solrifen.Fns.Protocol.Interface;
using System.Xml.Linq;

namespace Solrifen.Fns.Protocol.Logic
{
    public class FnsUnionSscc : IFnsUnion
    {
        public FnsUnionSscc()
        {
            details = new FnsSsccDetail();
        }

        public FnsSsccDetail details { get; set; }

        public XElement ToXml()
        {
            return new XElement("union", details.ToXml());
        }
    }
}
