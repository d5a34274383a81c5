/*
 * Produces the unit_extract report XML: after the base request comes one content element that
 * lists each string of content, and AddRoot wraps the result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Solrifen.Fns.Protocol.Document
{
    /// <summary>
    /// Отчёт об изъятии КИЗ из упаковки
    /// </summary>
    public class Fns913UnitExtractDocument : FnsBasicDocument
    {

        public bool is_sscc { get; set; }
        public List<string> content { get; set; }

        public Fns913UnitExtractDocument()
        {
            content = new List<string>();
            this.is_sscc = false;
        }

        public override int ActionId => FnsDocumentList.unit_extract.id;

        public override string Name => FnsDocumentList.unit_extract.name;

        public override string ToString()
        {
            var x = CreateRequest();
            // is_sscc picks one tag for every entry, sgtin by default. An empty list still writes
            // an empty content element.
            x.Add(new XElement("content",
                this.is_sscc
                    ? this.content.Select(k => new XElement("sscc", k))
                    : this.content.Select(k => new XElement("sgtin", k))));
            return AddRoot(x).ToString();
        }
    }
}
