/*
 * Serializes and parses a reply holding a boolean result and a list of RightInfo entries. ToString
 * writes each entry through ToXml inside an fns-rights element. Parse rebuilds the list by passing
 * each fns-right child of that element to RightInfo.Parse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solrifen.Log;
using System.Xml.Linq;
using Solrifen.Protocol.Logic;
namespace Solrifen.Protocol.Response
{
    public class FnsGetRightsResponse : BasicResponse
    {
        public List<RightInfo> Rights { get; set; }
        public string Description { get; set; }

        public FnsGetRightsResponse(string id) : base(id)
        {
            // The XDocument constructor does not create the list here; Parse allocates it.
            Rights = new List<RightInfo>();
        }

        public FnsGetRightsResponse(XDocument xml) : base(xml)
        {
        }
        public override string GetName() { return "fns-get-rights-response"; }

        public override string ToString()
        {
            return
                new XElement("response",
                    new XAttribute("name", GetName()),
                    new XAttribute("id", id),
                    new XElement("result",new XElement("return-value", Result.ToString().ToLower())),
                    new XElement("fns-rights",from x in Rights
                                                select x.ToXml())
                    ).ToString();
        }

        protected override void Parse(XDocument xml)
        {
            try
            {
                // The list is replaced before anything is read, so even a failed parse leaves
                // Rights as an empty, non-null list instead of stale entries.
                Rights = new List<RightInfo>();
                // Unlike a Descendants search, this path needs the root to be named response, with
                // result/return-value directly under it; any missing step throws and is caught
                // below.
                Result = Convert.ToBoolean(xml.Element("response").Element("result").Element("return-value").Value);

                // A missing fns-rights element makes Element return null and this call throw.
                // Rights then stays empty while Result is already set.
                var list = xml.Root.Element("fns-rights").Elements("fns-right").ToList();
                Rights.AddRange(from x in list
                                select RightInfo.Parse(x));

            }
            catch (Exception ex)
            {
                Util.log.Error(ex, "FATAL! Exception!");
            }
        }
    }
}
