/*
 * Builds the XML request that registers product emission. ToString writes the confirming
 * document's type, number and date under the request from CreateRequest, adds a signs element and
 * wraps it in AddRoot. is_sscc decides whether every sign is written as an sscc element or as an
 * sgtin element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Solrifen.Fns.Protocol.Document
{
    public class Fns313RegisterProductEmissionDocument : FnsBasicDocument
    {
        public Fns313RegisterProductEmissionDocument()
        {
            signs = new List<string>();
        }

        public int confirm_doc { get; set; }
        public string doc_num { get; set; }
        public DateTime doc_date { get; set; }
        public string gtin { get; set; }

        public bool is_sscc { get; set; }

        public List<string> signs { get; set; }

        public override int ActionId
        {
            get { return FnsDocumentList.register_product_emission.id; }
        }

        public override string Name
        {
            get { return FnsDocumentList.register_product_emission.name; }
        }

        public override string ToString()
        {
            XElement request = CreateRequest();
            request.Add(new XElement("confirm_doc", confirm_doc));
            request.Add(new XElement("doc_num", doc_num));
            request.Add(new XElement("doc_date", doc_date.ToString("dd.MM.yyyy")));
            // Signs are written exactly as given, with no gtin in front. With is_sscc false, sign
            // X becomes an sgtin element holding X, and with it true an sscc element holding X.
            request.Add(new XElement("signs", (is_sscc)
                ? this.signs.Select(x => new XElement("sscc", x))
                : this.signs.Select(x => new XElement("sgtin", x))));

            return AddRoot(request).ToString();
        }
    }
}
