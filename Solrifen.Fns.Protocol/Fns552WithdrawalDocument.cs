/*
 * Builds the XML request for a withdrawal document: the withdrawal type, number and date, then the
 * listed serials under order_details. A single sscc flag governs the whole list, so the serials
 * are written either all as sscc or all as sgtin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Solrifen.Fns.Protocol.Document;

namespace Solrifen.Fns.Protocol
{
    public class Fns552WithdrawalDocument : FnsBasicDocument
    {
        public int withdrawal_type { get; set; }
        public string doc_num { get; set; }
        public DateTime doc_date { get; set; }
        public bool sscc { get; set; }
        public List<string> order_details { get; set; }

        public Fns552WithdrawalDocument()
        {
            order_details = new List<string>();
            sscc = false;
        }

        public override int ActionId => FnsDocumentList.withdrawal.id;
        public override string Name => FnsDocumentList.withdrawal.name;

        public override string ToString()
        {
            var requestXml = CreateRequest();
            requestXml.Add(new XElement("withdrawal_type", withdrawal_type));
            requestXml.Add(new XElement("doc_num", doc_num));
            requestXml.Add(new XElement("doc_date", doc_date.ToString("dd.MM.yyyy")));
            var orderDetails = new XElement("order_details");
            // The element is attached before it is filled; its children still appear because the
            // attached element is the same object that the next line fills.
            requestXml.Add(orderDetails);
            orderDetails.Add(order_details.Select(x=>sscc? new XElement("sscc", x) : new XElement("sgtin", x)));
            return AddRoot(requestXml).ToString();
        }
    }
}
