/*
 * Carries a serial number query: an equipment id, an order name, and optional filters and flags.
 * ToString writes each flag as an empty marker element only when it is true, and each number only
 * when it is set. Parse reads the markers by presence, so a parsed request has every flag true or
 * false, never null, and unset numbers stay null.
 */
using Solrifen.Log;
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Response;
using System;
using System.Linq;
using System.Xml.Linq;

namespace Solrifen.Protocol.Request
{
    public class QuerySerialNumbersRequest : BasicRequest
    {
        public string OrderName { get; set; }

        public int EquipmentId { get; set; }

        public bool? IncludeStatus { get; set; }

        public bool? IncludeChildSns { get; set; }

        public int? SnStatus { get; set; }

        public int? AggregationLevelId { get; set; }

        public bool? IncludeAdditionalData { get; set; }

        public QuerySerialNumbersRequest()
        {
        }

        public QuerySerialNumbersRequest(XDocument xml) : base(xml)
        {

        }

        public override string GetName()
        {
            return "query-serial-numbers-request";
        }

        public override IResponse GetResponse()
        {
            return new QuerySerialNumbersResponse(id);
        }

        public override string ToString()
        {
            // The required children come first, and the optional ones are appended after them in a
            // fixed order.
            XElement e = new XElement("request",
                new XAttribute("name", GetName()),
                new XAttribute("id", id),
                new XElement("equipment-id", EquipmentId),
                new XElement("order-name", OrderName));

            // False and null both omit the marker, so after a round trip a false flag and an unset
            // flag look the same.
            if (IncludeStatus.HasValue)
            {
                if (IncludeStatus.Value)
                {
                    e.Add(new XElement("include-status"));
                }

            }
            if (IncludeChildSns.HasValue)
            {
                if (IncludeChildSns.Value)
                {
                    e.Add(new XElement("include-child-sns"));
                }

            }
            // For example, SnStatus 3 and AggregationLevelId 2 add an sn-status child holding 3
            // and an aggregation-level-id child holding 2.
            if (SnStatus.HasValue)
            {
                e.Add(new XElement("sn-status", SnStatus.Value));

            }
            if (AggregationLevelId.HasValue)
            {
                e.Add(new XElement("aggregation-level-id", AggregationLevelId.Value));

            }
            if (IncludeAdditionalData.HasValue && IncludeAdditionalData.Value)
            {
                e.Add(new XElement("include-additional-data"));
            }

            return e.ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                // A failure here skips every later read, leaving OrderName and all optional values
                // null.
                EquipmentId = Convert.ToInt32(xml.Element("request").Element("equipment-id").Value);

                OrderName = xml.Element("request").Element("order-name").Value;
                // Replaces the direct-child value with the first order-name in document order.
                OrderName = xml
                    .Descendants("order-name")
                    .First()
                    .Value;

                // Descendants finds the marker at any depth; its content is ignored and only its
                // presence counts.
                IncludeStatus = xml
                     .Descendants("include-status")
                     .FirstOrDefault() != null;

                IncludeChildSns = xml
                     .Descendants("include-child-sns")
                     .FirstOrDefault() != null;

                IncludeAdditionalData = xml
                     .Descendants("include-additional-data")
                     .FirstOrDefault() != null;

                var node = xml
                     .Descendants("sn-status")
                     .FirstOrDefault();
                // An absent sn-status leaves SnStatus null; one that is present but non-numeric
                // throws and stops the remaining reads.
                if (node != null)
                {
                    SnStatus = Convert.ToInt32(node.Value);
                }

                node = xml
                     .Descendants("aggregation-level-id")
                     .FirstOrDefault();
                if (node != null)
                {
                    AggregationLevelId = Convert.ToInt32(node.Value);
                }
            }
            catch (Exception e)
            {
                Util.log.Error(e, "FAILED! Exception!");
            }
        }
    }
}
