/*
 * Carries, for each aggregation level, the data fields an article can hold, each with an internal
 * name and a display name. ToString nests them as article-data-descriptions, then
 * aggregation-level, then data-field-descriptions, then element. Parse reads that layout back when
 * the base constructor calls it. An instance made from an id starts with an empty list for the
 * caller to fill.
 */
using Solrifen.Log;
using Solrifen.Protocol.Logic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Solrifen.Protocol.Response
{
    public class GetArticleFieldsResponse : BasicResponse
    {
        public List<ArticleFields> ArticleFieldsList { get; set; }

        public GetArticleFieldsResponse(string id) : base(id)
        {
            ArticleFieldsList = new List<ArticleFields>();
        }

        public GetArticleFieldsResponse(XDocument xml) : base(xml)
        {
        }

        public override string GetName()
        {
            return "get-article-fields-response";
        }

        public override string ToString()
        {
            return new XElement(
                 "response",
                    new XAttribute("name",
                    GetName()),
                    new XAttribute("id", id),
                    new XElement(
                        "result",
                        new XElement("return-value", Result.ToString().ToLower())
                    ),
                    new XElement(
                         new XElement("article-data-descriptions",
                             ArticleFieldsList.Select(
                                 x => new XElement("aggregation-level", 
                                    new XElement("id", x.Level), 
                                    new XElement("data-field-descriptions", 
                                        x.Elements.Select(e => new XElement("element",
                                            new XElement("name", e.Name), 
                                            new XElement("display-name", e.DisplayName) 
                                            ) 
                                        ) 
                                    )
                                ) 
                             )
                         )
                     )
                 ).ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try {
                Result = Convert.ToBoolean(xml.Descendants("return-value").First().Value);
                // The list is created only after return-value parses, so a bad or missing result
                // leaves ArticleFieldsList null.
                ArticleFieldsList = new List<ArticleFields>();
                // Each aggregation-level element becomes one ArticleFields, with Level from its id
                // and one Element per element descendant. Example: a level with id 2 and two
                // element children gives Level 2 with two Elements.
                foreach (XElement e in xml.Descendants("aggregation-level").ToList())
                {
                    // Descendants finds element nodes at any depth under the level, including
                    // inside data-field-descriptions.
                    List<XElement> dataFields = e.Descendants("element").ToList();
                    ArticleFields articleFields = new ArticleFields()
                    {
                        Elements = dataFields.Select(x => new Element()
                        { Name = x.Descendants("name").First().Value,
                            DisplayName = x.Descendants("display-name").First().Value
                        }).ToList(),
                        Level = Convert.ToInt32(e.Descendants("id").First().Value)
                    };
                    ArticleFieldsList.Add(articleFields);
                }
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so the list keeps the levels added before
                // the failing one.
                Util.log.Error(ex, "FATAL! Exception!");
            }
        }
    }
}
