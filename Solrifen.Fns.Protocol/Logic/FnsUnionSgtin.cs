/*
 * One sgtin entry for order_details, rendered as a union element with sgtin, cost and VAT; a null
 * cost or VAT is written as 0.
 */
using Solrifen.Fns.Protocol.Interface;
using System.Xml.Linq;

namespace Solrifen.Fns.Protocol.Logic
{
    public class FnsUnionSgtin : IFnsUnion
    {
        public string sgtin { get; set; }
        public decimal? cost { get; set; }
        public decimal? vat_value { get; set; }

        public XElement ToXml()
        {
            return new XElement("union",
                new XElement("sgtin",sgtin),
                new XElement("cost", cost ?? 0M),
                new XElement("vat_value", vat_value ?? 0M)
                );
        }
    }
}
