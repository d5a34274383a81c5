/*
 * Carries orders as ErpOrder values, each with start and best-before dates, codes, a product name,
 * a quantity and a storage life. An instance built from an id starts with an empty Orders list
 * that the caller fills before ToString writes one order element per entry. An instance built from
 * XML gets its list from Parse, which runs inside the base constructor and reads
 * response/orders/order. ToString writes dates in XElement's DateTime format, which DateTime.Parse
 * in Parse accepts.
 */
using Solrifen.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Solrifen.Protocol.Response
{
    public class GetOrdersResponse : BasicResponse
    {
        public List<ErpOrder> Orders { get; set; }
        public string Decription { get; set; }

        public GetOrdersResponse(string id) : base(id)
        {
            Orders = new List<ErpOrder>();
        }

        public GetOrdersResponse(XDocument xml) : base(xml)
        {
        }
       

        protected override void Parse(XDocument xml)
        {
            
            try
            {
                // The list is created before any reads, so it is empty rather than null when the
                // result or the orders element is missing.
                Orders = new List<ErpOrder>();
                // The exact path response/result/return-value is required; if any step is missing,
                // .Value throws into the catch.
                Result = Convert.ToBoolean(xml.Element("response").Element("result").Element("return-value").Value);
                foreach (XElement e in xml.Root.Element("orders").Elements("order").ToList())
                {
                    ErpOrder order = new ErpOrder();
                    // TryParse yields 0 on bad text, so a malformed number becomes 0 instead of
                    // aborting the order. Example: a quantity of 12a gives Quantity 0.
                    int quantity = 0;
                    int storageLife = 0;
                    // These use First, so a missing quantity or storage-life element still throws,
                    // unlike non-numeric text.
                    int.TryParse(e.Descendants("quantity").First().Value, out quantity);
                    int.TryParse(e.Descendants("storage-life").First().Value, out storageLife);

                    // These are direct children. A missing one, or a date DateTime.Parse cannot
                    // read, throws, which drops this order and every later one but keeps the
                    // earlier ones.
                    order.GTIN = e.Element("gtin").Value;
                    order.BestBeforeDate = DateTime.Parse(e.Element("best-before-date").Value);
                    order.ProductName = e.Element("product-name").Value;
                    order.Quantity = quantity;
                    order.StartDate = DateTime.Parse(e.Element("start-date").Value);
                    order.UnitOKEICode = e.Element("unit-okei-code").Value;
                    order.StorageLife = storageLife;
                    order.WorkCenterCode = e.Element("work-center-code").Value;

                    Orders.Add(order);
                }
            }
            catch (Exception ex)
            {
                Util.log.Error(ex, "FATAL! Exception!");
            }
            
        }

        public override string GetName()
        {
            return "get-orders-response";
        }

        public override string ToString()
        {
            return new XElement(
                 "response",
                    new XAttribute("name", GetName()),
                    new XAttribute("id", id),
                    new XElement("result", 
                        new XElement("return-value", Result.ToString().ToLower())),
                    new XElement(
                        "orders", Orders.Select(x =>
                            new XElement("order", 
                                new XElement("gtin", x.GTIN),
                                new XElement("best-before-date", x.BestBeforeDate),
                                new XElement("product-name", x.ProductName),
                                new XElement("quantity", x.Quantity),
                                new XElement("storage-life", x.StorageLife),
                                new XElement("start-date", x.StartDate),
                                new XElement("unit-okei-code", x.UnitOKEICode),
                                new XElement("work-center-code", x.WorkCenterCode
                            )
                        )
                    )
                 )
            ).ToString();
        }
    }
}
