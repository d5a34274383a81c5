/*
 * Builds a move request whose receiver is given by an IFnsReciever. ToString writes the receiver's
 * XML, contract type, document number, date and source under the request from CreateRequest. It
 * then adds order_details with one element per IFnsUnion and wraps the whole in AddRoot.
 */
using Solrifen.Fns.Protocol.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Solrifen.Fns.Protocol.Document
{
    public class Fns441MoveUnregisteredOrderDocument : FnsBasicDocument
    {
        public Fns441MoveUnregisteredOrderDocument()
        {
            order_details = new List<IFnsUnion>();
        }
        /// <summary>
        /// Must be set before ToString, which calls its ToXml directly.
        /// </summary>
        public IFnsReciever receiver_inn { get; set; }
        public string doc_num { get; set; }
        public DateTime doc_date { get; set; }
        public int source { get; set; }
        public int contract_type { get; set; }

        public List<IFnsUnion> order_details { get; set; }

        public override int ActionId
        {
            get { return FnsDocumentList.move_unregistered_order.id; }
        }

        public override string Name
        {
            get { return FnsDocumentList.move_unregistered_order.name; }
        }

        public override string ToString()
        {
            XElement request = CreateRequest();
            // The receiver's own element is nested inside receiver_inn; FnsReceiverUL, for
            // example, gives receiver_inn containing ul with inn and kpp.
            request.Add(new XElement("receiver_inn", receiver_inn.ToXml()));
            request.Add(new XElement("contract_type", contract_type));
            request.Add(new XElement("doc_num", doc_num));
            request.Add(new XElement("doc_date", doc_date.ToString("dd.MM.yyyy")));
            request.Add(new XElement("source", source));

            var order = new XElement("order_details");
            request.Add(order);
            order.Add(order_details.Select(x => x.ToXml()));
            return AddRoot(request).ToString();
        }
    }
}
