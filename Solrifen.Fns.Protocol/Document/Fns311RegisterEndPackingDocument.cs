/*
 * Builds the XML request that registers the end of packing. The caller's property values become
 * child elements of the request from CreateRequest, and ToString wraps the whole in AddRoot and
 * returns it as text. Each entry in signs becomes an sgtin element, with gtin put in front of it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Solrifen.Fns.Protocol.Document
{
    public class Fns311RegisterEndPackingDocument : FnsBasicDocument
    {
        public Fns311RegisterEndPackingDocument()
        {
            // signs starts as an empty list, so ToString can loop over it even when no codes are
            // added; an empty list gives an empty signs element.
            signs = new List<string>();
        }

        public int order_type { get; set; }
        public string series_number { get; set; }
        public DateTime expiration_date { get; set; }
        public string gtin { get; set; }
        public string tnved_code { get; set; }

        public List<string> signs { get; set; }

        public override int ActionId
        {
            get { return FnsDocumentList.register_end_packing.id; }
        }

        public override string Name
        {
            get { return FnsDocumentList.register_end_packing.name; }
        }

        public override string ToString()
        {
            XElement request = CreateRequest();
            request.Add(new XElement("order_type", order_type));
            request.Add(new XElement("series_number", series_number));
            // Written day-first with dots and a four-digit year, for example 05.03.yyyy; the time
            // part is dropped.
            request.Add(new XElement("expiration_date", expiration_date.ToString("dd.MM.yyyy")));
            request.Add(new XElement("gtin", gtin));
            request.Add(new XElement("tnved_code", tnved_code));
            // This local signs element hides the signs property, which is why the loop below reads
            // this.signs.
            var signs = new XElement("signs");
            request.Add(signs);
            foreach (var sign in this.signs)
            {
                // Each sgtin is gtin followed by the sign, so signs hold only the part after the
                // gtin; gtin 123 and sign 45 give 12345.
                signs.Add(new XElement("sgtin", gtin + sign));
            }

            return AddRoot(request).ToString();
        }
    }
}
