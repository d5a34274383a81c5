/*
 * Carries a list of articles, each with a name and a flags string. ToString writes them under an
 * articles element, and Parse, called from the base constructor, reads the same layout back.
 * Unlike the other list replies here, Parse follows fixed paths from the root instead of searching
 * descendants.
 */
using Solrifen.Log;
using Solrifen.Protocol.Logic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Solrifen.Protocol.Response
{
    public  class GetArticleListResponse : BasicResponse
    {
        public List<Article> Articles { get; set; }

        public GetArticleListResponse(string id) : base(id)
        {
            Articles = new List<Article>();
        }

        public GetArticleListResponse(XDocument xml) : base(xml)
        {
        }

        public override string GetName()
        {
            return "get-article-list-response";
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
                    new XElement("articles",
                        Articles.Select(x => new XElement("article",
                            new XElement("name", x.Name),
                            new XElement("flags", x.Flags)
                            )
                        )
                    )
                 ).ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                // The list is created before anything is read, so it is empty rather than null
                // when a later step fails.
                Articles = new List<Article>();
                // The exact path response/result/return-value is required. If any step is missing,
                // Element returns null and .Value throws into the catch.
                Result = Convert.ToBoolean(xml.Element("response").Element("result").Element("return-value").Value);
                // Only direct article children of the root's articles element are read; if
                // articles is missing, this throws and the list stays empty.
                foreach (XElement e in xml.Root.Element("articles").Elements("article").ToList())
                {
                    Article article = new Article()
                    {
                        Name = e.Element("name").Value,
                        Flags = e.Element("flags").Value
                    };
                    Articles.Add(article);
                }
            }
            catch (Exception ex)
            {
                Util.log.Error(ex, "FATAL! Exception!");
            }
        }
    }
}
