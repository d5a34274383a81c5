/*
 * Carries the list of aggregation levels a peer reports, each with a numeric level, a name and a
 * child count. An instance built from an id starts with an empty list that the caller fills before
 * ToString writes it out. An instance built from XML gets its list from Parse, which the base
 * constructor calls and which rebuilds it from every aggregation-level element. ToString and Parse
 * use the same element names, so Parse can read back an emitted reply.
 */
using Solrifen.Log;
using Solrifen.Protocol.Logic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Solrifen.Protocol.Response
{
    public class GetAggregationLevelListResponse : BasicResponse
    {
        /// <summary>
        /// This is a public field, and the XML constructor never initialises it, so it stays null
        /// if Parse fails before assigning it.
        /// </summary>
        public List<AggregationLevel> AggregationLevels;

        public GetAggregationLevelListResponse(string id) : base(id)
        {
            AggregationLevels = new List<AggregationLevel>();
        }

        public GetAggregationLevelListResponse(XDocument xml) : base(xml)
        {
        }

        public override string GetName()
        {
            return "get-aggregation-level-list-response";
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
                    new XElement( 
                        new XElement("aggregation-level-info", 
                            AggregationLevels.Select(x =>
                                new XElement("aggregation-level",
                                    new XElement("id", x.Level),
                                    new XElement("name", x.Name),
                                    new XElement("child-count", x.ChildCount)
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
                // Convert.ToBoolean accepts true or false in any letter case, which matches
                // ToString's lowercase output; any other text throws before the list is created.
                Result = Convert.ToBoolean(xml.Descendants("return-value").First().Value);
                AggregationLevels = new List<AggregationLevel>();
                // Descendants searches the whole document. Inside each level, id, name and
                // child-count are the first match, and a non-numeric id or child-count throws.
                foreach (XElement e in xml.Descendants("aggregation-level").ToList())
                {
                    AggregationLevel x = new AggregationLevel()
                    {
                        Level = Convert.ToInt32(e.Descendants("id").First().Value),
                        Name = e.Descendants("name").First().Value,
                        ChildCount = Convert.ToInt32(e.Descendants("child-count").First().Value)
                    };
                    AggregationLevels.Add(x);
                }
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so construction still completes with
                // whatever levels were added before the failure.
                Util.log.Error(ex, "FATAL! Exception!");
            }
        }



    }
}
