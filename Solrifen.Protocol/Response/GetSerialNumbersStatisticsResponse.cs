/*
 * Carries serial number statistics per aggregation level, where each level holds counters that
 * pair a numeric status with a count. ToString writes a statistics element with one
 * aggregation-level per level and its counters inline. Parse, invoked by the base constructor,
 * fills the levels only on a true result. The level type is written as
 * Logic.Statistics.AggregationLevel, which is a separate type from the one used by the aggregation
 * level list reply.
 */
using Solrifen.Log;
using static Solrifen.Protocol.Logic.Statistics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Solrifen.Protocol.Response
{
    public class GetSerialNumbersStatisticsResponse : BasicResponse
    {
        public List<Logic.Statistics.AggregationLevel> AggregationLevels { get; set; }
        public string OrderName { get; set; }

        public GetSerialNumbersStatisticsResponse(string id) : base(id)
        {
            AggregationLevels = new List<Logic.Statistics.AggregationLevel>();
        }

        public GetSerialNumbersStatisticsResponse(XDocument xml) : base(xml)
        {
        }

        public override string GetName()
        {
            return "get-serial-numbers-statistics-response";
        }

        public override string ToString()
        {
            return new XElement(
                 "response",
                    new XAttribute("name", GetName()),
                    new XAttribute("id", this.id),
                    new XElement("result", 
                        new XElement("return-value", Result.ToString().ToLower())
                    ),
                    new XElement("statistics", 
                        AggregationLevels.Select(x =>
                            new XElement("aggregation-level",
                                new XElement("id", x.Id),
                                x.Counters.Select(e =>
                                    new XElement("counter", 
                                        new XElement("status", e.Status),
                                        new XElement("value", e.Value)
                                        )
                                )
                            )
                        )
                    )
                 ).ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                // The list is created before the result is read, so it is empty rather than null
                // when reading fails.
                AggregationLevels = new List<Logic.Statistics.AggregationLevel>();
                Result = Convert.ToBoolean(xml.Descendants("return-value").First().Value);
                // When the result is false the list stays empty.
                if (Result)
                {
                    // Levels and their counters are both found with Descendants at any depth.
                    // Example: a level with id 1 and the counters (status 0, value 5) and (status
                    // 1, value 2) gives AggregationLevel(1) with two Counters.
                    foreach (XElement e in xml.Descendants("aggregation-level").ToList())
                    {
                        // This local id shadows the inherited id field that holds the reply id.
                        int id = Convert.ToInt32(e.Descendants("id").First().Value);
                        List<XElement> data = e.Descendants("counter").ToList();
                        Logic.Statistics.AggregationLevel aggregationLevel = new Logic.Statistics.AggregationLevel(id)
                        {
                            Counters = data.Select(x => new Counter()
                            {
                                Status = Convert.ToInt32(x.Descendants("status").First().Value),
                                Value = Convert.ToInt32(x.Descendants("value").First().Value)
                            }).ToList()
                        };
                        AggregationLevels.Add(aggregationLevel);
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so the levels added before the failure are
                // kept.
                Util.log.Error(ex, "FATAL! Exception!");
            }
        }
    }
}
