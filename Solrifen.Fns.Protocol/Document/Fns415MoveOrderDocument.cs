/*
 * Builds the XML request for a move order to a receiver. Header fields are written in a fixed
 * order, then each IFnsUnion in order_details renders its own element under order_details, and
 * ToString wraps the result in AddRoot. The request starts from CreateNoOperationDateRequest, and
 * AddOperationDate is called just after receiver_id, which places the operation date at that point
 * in the element order.
 */
using Solrifen.Fns.Protocol.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Solrifen.Fns.Protocol.Document
{
    public class Fns415MoveOrderDocument : FnsBasicDocument
    {
        public Fns415MoveOrderDocument()
        {
            order_details = new List<IFnsUnion>();
        }

        public string receiver_id { get; set; }
        public string doc_num { get; set; }
        public DateTime doc_date { get; set; }
        public int turnover_type { get; set; }
        public int source { get; set; }
        public int contract_type { get; set; }

        public List<IFnsUnion> order_details { get; set; }

        public override int ActionId
        {
            get { return FnsDocumentList.move_order.id; }
        }

        public override string Name
        {
            get { return FnsDocumentList.move_order.name; }
        }

        public override string ToString()
        {
            XElement request = CreateNoOperationDateRequest();
            request.Add(new XElement("receiver_id", receiver_id));
            // Called here, between receiver_id and doc_num, so the operation date lands at that
            // position; moving this call changes the element order of the request.
            AddOperationDate(request);
            request.Add(new XElement("doc_num", doc_num));
            request.Add(new XElement("doc_date", doc_date.ToString("dd.MM.yyyy")));
            request.Add(new XElement("turnover_type", turnover_type));
            request.Add(new XElement("source", source));
            request.Add(new XElement("contract_type", contract_type));

            var order = new XElement("order_details");
            request.Add(order);
            // Entries such as FnsUnionSgtin or FnsUnionSscc each produce a union element; an empty
            // list leaves order_details empty.
            order.Add(order_details.Select(x => x.ToXml()));
            return AddRoot(request).ToString();
        }
    }
}
