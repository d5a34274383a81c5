/*
 * One goods detail, rendered as a detail element with gtin, series number, cost and VAT.
 */
using System.Xml.Linq;

namespace Solrifen.Fns.Protocol.Logic
{
    public class FnsDetail
    {
        public string gtin { get; set; }
        public string series_number { get; set; }
        public decimal? cost { get; set; }
        public decimal? vat_value { get; set; }

        public XElement ToXml()
        {
            // A missing cost or VAT is written as 0 rather than left out, so null and zero look
            // the same in the output.
            return new XElement("detail",
                    new XElement("gtin", gtin),
                    new XElement("series_number", series_number),
                    new XElement("cost", cost ?? 0M),
                    new XElement("vat_value", vat_value ?? 0M));
        }
    }
}
