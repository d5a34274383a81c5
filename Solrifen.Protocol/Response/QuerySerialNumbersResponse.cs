/*
 * Returns serial numbers for an order: a result flag, the order name and an sns element. The sns
 * text is the payload, and its attributes give a DEFLATE compression tag and the uncompressed
 * length. Parse reads these back and treats the sns element as optional.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace Solrifen.Protocol.Response
{
    public class QuerySerialNumbersResponse : BasicResponse
    {
        public string OrderName { get; set; }
        /// <summary>
        /// Kept exactly as the element text; this class neither compresses nor decompresses it.
        /// </summary>
        public string Sns { get; set; }
        public int UncompressedLength { get; set; }

        public QuerySerialNumbersResponse(string id)
            : base(id)
        {

        }

        public QuerySerialNumbersResponse(XDocument xml)
            : base(xml)
        {

        }

        public override string GetName()
        {
            return "query-serial-numbers-response";
        }

        public override string ToString()
        {
            return new XElement("response",
                                new XAttribute("name", GetName()),
                                new XAttribute("id", id),
                                new XElement("result",
                                             new XElement("return-value",
                                                          Result.ToString().ToLower())),
                                new XElement("order-name", OrderName),
                                new XElement("sns",
                                             new XAttribute("compression", "DEFLATE"),
                                             new XAttribute("uncompressed-length", UncompressedLength),
                                             Sns)).ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                Result = Convert.ToBoolean(xml.Descendants("return-value").First().Value);
                OrderName = xml.Descendants("order-name").First().Value;
                // Without an sns element, Sns and UncompressedLength stay unchanged. If sns exists
                // but lacks uncompressed-length, Sns is set first and then the null attribute
                // throws, which is caught and logged.
                var sns = xml.Descendants("sns").FirstOrDefault();
                if (sns != null)
                {
                    Sns = sns.Value;
                    UncompressedLength = Convert.ToInt32(sns.Attribute("uncompressed-length").Value);
                }
            }
            catch (Exception ex)
            {
                Log.Util.log.Error(ex, "FATAL! Exception!");
            }
        }
    }
}
