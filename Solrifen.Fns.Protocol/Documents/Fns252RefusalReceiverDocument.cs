/*
 * Serializes a refusal_receiver report: after the base request come shipper_id, reason and an
 * order_details list, all wrapped by AddRoot. Elements appear in the order of the Add calls.
 */
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using Solrifen.Fns.Protocol.Document;

namespace Solrifen.Fns.Protocol.Documents {
    /// <summary>
    /// (252)
    /// Отчёт об отказе получателя от приемки продукции
    /// </summary>
    public class Fns252RefusalReceiverDocument : FnsBasicDocument {
        /// <summary>
        /// This is a flag, not a code: true writes every entry of order_details as sscc, and false,
        /// the default, writes them as sgtin.
        /// </summary>
        public bool sscc { get; set; }

        public List<string> order_details { get; set; }

        public string reason { get; set; }

        public string shipper_id { get; set; }

        public Fns252RefusalReceiverDocument() {
            this.order_details = new List<string>();
            this.sscc = false;
        }

        public override int ActionId => FnsDocumentList.refusal_receiver.id;

        public override string Name => FnsDocumentList.refusal_receiver.name;

        public override string ToString() {
            XElement x = this.CreateRequest();
            x.Add(new XElement("shipper_id", this.shipper_id));
            x.Add(new XElement("reason", this.reason));
            var details = new XElement("order_details");
            x.Add(details);
            // An empty list leaves order_details present but empty.
            details.Add(this.order_details.Select(k => this.sscc ? new XElement("sscc", k) : new XElement("sgtin", k)));
            return this.AddRoot(x).ToString();
        }
    }
}
