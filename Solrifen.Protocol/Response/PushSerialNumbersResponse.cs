/*
 * Reports whether pushing serial numbers for an order succeeded, as a result flag plus the order
 * name. ToString writes result/return-value and order-name, and Parse finds those elements
 * anywhere in the document.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace Solrifen.Protocol.Response
{
    public class PushSerialNumbersResponse : BasicResponse
    {
        public string OrderName { get; set; }

        public PushSerialNumbersResponse(string id)
            : base(id)
        {

        }

        public PushSerialNumbersResponse(XDocument xml)
            : base(xml)
        {

        }

        public override string GetName()
        {
            return "push-serial-numbers-response";
        }

        public override string ToString()
        {
            return new XElement("response",
                                new XAttribute("name", GetName()),
                                new XAttribute("id", id),
                                new XElement("result",
                                             new XElement("return-value",
                                                          Result.ToString().ToLower())),
                                new XElement("order-name", OrderName)).ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                // First throws InvalidOperationException when no return-value element exists; this
                // is caught and logged, leaving both properties unchanged. If only order-name is
                // missing, the parsed Result is still kept.
                Result = Convert.ToBoolean(xml.Descendants("return-value").First().Value);
                OrderName = xml.Descendants("order-name").First().Value;
            }
            catch (Exception ex)
            {
                Log.Util.log.Error(ex, "FATAL! Exception!");
            }
        }
    }
}
