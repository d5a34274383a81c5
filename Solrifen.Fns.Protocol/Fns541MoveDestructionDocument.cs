/*
 * Builds the XML request for a move-to-destruction document: the destruction organisation with its
 * address, the document and act numbers and dates, then one detail per item. Each nested type
 * renders its own fragment through ToXml, and ToString assembles them in a fixed order inside the
 * element from CreateRequest before AddRoot wraps it. Id and name come from the move_destruction
 * entry of FnsDocumentList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Solrifen.Fns.Protocol.Document;

namespace Solrifen.Fns.Protocol
{
    public class Fns541MoveDestructionDocument : FnsBasicDocument
    {
        public string doc_num { get; set; }
        public DateTime doc_date { get; set; }
        public string act_number { get; set; }
        public DateTime act_date { get; set; }
        public bool is_sscc { get; set; }
        public DestructionOrg destruction_org { get; set; }
        public List<Detail> order_details { get; set; }

        public Fns541MoveDestructionDocument()
        {
            destruction_org = new DestructionOrg();
            order_details = new List<Detail>();
            is_sscc = false;
        }

        public override int ActionId => FnsDocumentList.move_destruction.id;
        public override string Name => FnsDocumentList.move_destruction.name;

        public override string ToString()
        {
            // The output element order follows the Add calls: destruction_org, doc_num, doc_date,
            // act_number, act_date, then order_details.
            var requestXml = CreateRequest();
            requestXml.Add(destruction_org.ToXml());
            requestXml.Add(new XElement("doc_num", doc_num));
            // The dots are literal characters, so the date is written as two-digit day, two-digit
            // month and four-digit year, and the time part is dropped.
            requestXml.Add(new XElement("doc_date", doc_date.ToString("dd.MM.yyyy")));
            requestXml.Add(new XElement("act_number", act_number));
            requestXml.Add(new XElement("act_date", act_date.ToString("dd.MM.yyyy")));
            var xOrderDetails = new XElement("order_details");
            // XElement.Add enumerates the Select immediately, so the details present at this point
            // are the ones written; an empty list produces an empty order_details element.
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
            public string decision { get; set; }
            public int destruction_type { get; set; }
            public XElement ToXml()
            {
                // The per-detail is_sscc flag chooses the element name for the serial, sscc when
                // true and sgtin otherwise; destruction_type is written as its integer text.
                return new XElement("detail",
                    new XElement(is_sscc ? "sscc" : "sgtin", serial),
                    new XElement("decision", decision),
                    new XElement("destruction_type", destruction_type)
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
                address = new Address();
            }
            public bool is_fl { get; set; }
            public string inn { get; set; }
            public string kpp { get; set; }
            public Address address { get; set; }
            public XElement ToXml()
            {
                // With is_fl set, the org element is fl and holds only inn; otherwise it is ul and
                // holds both inn and kpp.
                XElement org = is_fl
                    ? new XElement("fl",
                        new XElement("inn", inn))
                    : new XElement("ul",
                        new XElement("inn",inn),
                        new XElement("kpp", kpp));
                // Inside destruction_org, the address fragment comes before the org element.
                return new XElement("destruction_org",
                    address.ToXml(),
                    org
                    );
            }

            public class Address
            {
                /// <summary>
                /// The empty-string defaults make each address child an empty element rather than a
                /// missing one.
                /// </summary>
                public Address()
                {
                    aoguid = "";
                    houseguid = "";
                    flat = "";
                }
                public string aoguid { get; set; }
                public string houseguid { get; set; }
                public string flat { get; set; }
                public XElement ToXml()
                {
                    return new XElement("address",
                        new XElement("aoguid", aoguid),
                        new XElement("houseguid", houseguid),
                        new XElement("flat", flat));
                }
            }
        }
    }
}
