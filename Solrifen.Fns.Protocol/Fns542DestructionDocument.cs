/*
 * Builds the XML request for a destruction document: the method code, the destruction
 * organisation, the document number and date, then one detail per serial. ToString adds these
 * fragments to the element from CreateRequest in that order, and AddRoot wraps the result. Id and
 * name come from the destruction entry of FnsDocumentList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Solrifen.Fns.Protocol.Document;

namespace Solrifen.Fns.Protocol
{
    public class Fns542DestructionDocument : FnsBasicDocument
    {
        public int destruction_method { get; set; }
        public DestructionOrg destruction_org { get; set; }
        public string doc_num { get; set; }
        public DateTime doc_date { get; set; }
        public bool is_sscc { get; set; }
        public List<Detail> order_details { get; set; }

        public Fns542DestructionDocument()
        {
            destruction_org = new DestructionOrg();
            order_details = new List<Detail>();
            is_sscc = false;
        }

        public override int ActionId => FnsDocumentList.destruction.id;
        public override string Name => FnsDocumentList.destruction.name;

        public override string ToString()
        {
            var requestXml = CreateRequest();
            requestXml.Add(new XElement("destruction_method", destruction_method));
            requestXml.Add(destruction_org.ToXml());
            requestXml.Add(new XElement("doc_num", doc_num));
            // The date uses the dd.MM.yyyy pattern with literal dots, and only the date part is
            // kept.
            requestXml.Add(new XElement("doc_date", doc_date.ToString("dd.MM.yyyy")));
            var xOrderDetails = new XElement("order_details");
            // The details are added eagerly; with no details, the order_details element is written
            // empty.
            xOrderDetails.Add(order_details.Select(x => x.ToXml()));
            requestXml.Add(xOrderDetails);
            return AddRoot(requestXml).ToString();
        }

        public class Detail
        {
            public Detail()
            {
                is_sscc = false;
            }
            public string serial { get; set; }
            public bool is_sscc { get; set; }
            public XElement ToXml()
            {
                // Each detail holds a single serial, whose element name is sscc when is_sscc is
                // true and sgtin otherwise.
                return new XElement("detail",
                    new XElement(is_sscc ? "sscc" : "sgtin", serial)
                    );
            }
        }
        public class DestructionOrg
        {
            public DestructionOrg()
            {
                is_fl = false;
                inn = "";
                kpp = "";
            }
            public bool is_fl { get; set; }
            public string inn { get; set; }
            public string kpp { get; set; }
            public XElement ToXml()
            {
                // fl carries only inn, while ul carries inn and kpp; both default to empty
                // strings, so both elements appear even when unset.
                XElement org = is_fl
                    ? new XElement("fl",
                        new XElement("inn", inn))
                    : new XElement("ul",
                        new XElement("inn", inn),
                        new XElement("kpp", kpp));
                return new XElement("destruction_org",
                    org
                    );
            }
        }
    }
}
