/*
 * Builds the XML request that moves goods to another owner. ToString puts owner_id, the document
 * number and the date into the request from CreateRequest, adds an order_details element listing
 * each code and wraps it in AddRoot. The sscc flag decides which element name every code in the
 * list gets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Solrifen.Fns.Protocol.Document
{
    public class Fns381MoveOwnerDocument : FnsBasicDocument
    {
        public Fns381MoveOwnerDocument()
        {
            order_details = new List<string>();
            // Defaults to false, so codes are written as sgtin elements unless the caller sets it.
            sscc = false;
        }

        public string owner_id { get; set; }
        public string doc_num { get; set; }
        public DateTime doc_date { get; set; }
        public bool sscc { get; set; }

        public List<string> order_details { get; set; }

        public override int ActionId
        {
            get { return FnsDocumentList.move_owner.id; }
        }

        public override string Name
        {
            get { return FnsDocumentList.move_owner.name; }
        }

        public override string ToString()
        {
            XElement request = CreateRequest();
            request.Add(new XElement("owner_id", owner_id));
            request.Add(new XElement("doc_num", doc_num));
            request.Add(new XElement("doc_date", doc_date.ToString("dd.MM.yyyy")));

            var order = new XElement("order_details");
            request.Add(order);
            // One flag covers the whole list, so this list cannot hold a mix of sgtin and sscc
            // elements.
            order.Add(order_details.Select(x => (sscc == false) ? new XElement("sgtin", x) : new XElement("sscc", x)));
            return AddRoot(request).ToString();
        }
    }
}
