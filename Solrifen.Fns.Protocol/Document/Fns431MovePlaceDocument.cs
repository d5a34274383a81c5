/*
 * Builds the XML text of a move_place report. ToString takes the base request element, appends the
 * receiver, the document number and the date, then one order_details block, and wraps it all with
 * AddRoot.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Solrifen.Fns.Protocol.Document
{
    /// <summary>
    /// (передача, перемещение)
    /// Отчёт о перемещении КИЗ между филиалами одного собственника
    /// </summary>
    public class Fns431MovePlaceDocument : FnsBasicDocument
    {
        public string doc_num { get; set; }
        public System.DateTime doc_date { get; set; }
        public string receiver_id { get; set; }
        /// <summary>
        /// This is a flag, not a code: true tags every entry of order_details as sscc, and false,
        /// the default, tags them as sgtin, so one document cannot mix both kinds.
        /// </summary>
        public bool sscc { get; set; }
        public List<string> order_details { get; set; }

        public Fns431MovePlaceDocument()
        {
            this.order_details = new List<string>();
            sscc = false;
        }

        public override int ActionId => FnsDocumentList.move_place.id;

        public override string Name => FnsDocumentList.move_place.name;

        public override string ToString()
        {
            var x = CreateRequest();
            x.Add(new XElement("receiver_id", receiver_id));
            x.Add(new XElement("doc_num", doc_num));
            // The date is written as day.month.year with dots, unlike the offset timestamp that
            // the base writes for operation_date.
            x.Add(new XElement("doc_date", this.doc_date.ToString("dd.MM.yyyy")));
            var details = new XElement("order_details");
            x.Add(details);
            details.Add(this.order_details.Select(k => sscc ? new XElement("sscc", k) : new XElement("sgtin", k)));
            return this.AddRoot(x).ToString();
        }
    }
}
