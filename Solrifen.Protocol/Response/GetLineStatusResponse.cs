/*
 * Reports which order a line has loaded and, when one is loaded, its numeric status. The status is
 * nullable so that ToString can omit loaded-order-status entirely. Parse reads the status only
 * when the result is true and an order name is present.
 */
using Solrifen.Log;
using System;
using System.Linq;
using System.Xml.Linq;

namespace Solrifen.Protocol.Response
{
    public  class GetLineStatusResponse : BasicResponse
    {
        public string LoadedOrderName { get; set; }
        public int? LoadedOrderStatus { get; set; }

        public GetLineStatusResponse(string id) : base(id)
        {
        }

        public GetLineStatusResponse(XDocument xml) : base(xml)
        {
        }

        public override string GetName()
        {
            return "get-line-status-response";
        }

        public override string ToString()
        {
            XElement message = new XElement(
                 "response",
                    new XAttribute("name", GetName()),
                    new XAttribute("id", this.id),
                    new XElement("result",
                        new XElement("return-value", Result.ToString().ToLower())
                    ),
                    new XElement(
                         new XElement("loaded-order-name", string.IsNullOrEmpty(LoadedOrderName) ? "" : LoadedOrderName)
                     )
                 );
            // The status is added after construction because it is optional; when present, it
            // follows loaded-order-name.
            if (LoadedOrderStatus.HasValue)
            {
                message.Add(new XElement("loaded-order-status", LoadedOrderStatus));
            }
            
            return message.ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                Result = Convert.ToBoolean(xml.Descendants("return-value").First().Value);
                // On a false result neither field is read, so the name stays null and the status
                // has no value.
                if (Result)
                {
                    LoadedOrderName = xml.Descendants("loaded-order-name").First().Value;
                    // An empty name means no order is loaded, so no status is expected. Example:
                    // an empty loaded-order-name element leaves LoadedOrderStatus null.
                    if (!string.IsNullOrEmpty(LoadedOrderName))
                    {
                        LoadedOrderStatus = Convert.ToInt32(xml.Descendants("loaded-order-status").First().Value);
                    }
                }
            }
            catch (Exception ex)
            {
                Util.log.Error(ex, "FATAL! Exception!");
            }
        }
    }
}
