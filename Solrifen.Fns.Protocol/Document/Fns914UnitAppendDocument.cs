/*
 * Serializes a unit_append report: the base request, the sscc of the target package, then a
 * content list of codes, all wrapped by AddRoot.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Solrifen.Fns.Protocol.Document
{
    /// <summary>
    /// (914)
    /// Отчёт об агрегировании/присоединении упаковок к транспортной упаковке
    /// </summary>
    public class Fns914UnitAppendDocument : FnsBasicDocument
    {
        public bool is_sscc { get; set; }
        /// <summary>
        /// This is the target package code and is written before content. It is separate from
        /// is_sscc, which only chooses the child tag inside content.
        /// </summary>
        public string sscc { get; set; }
        public List<string> content { get; set; }

        public Fns914UnitAppendDocument()
        {
            content = new List<string>();
            is_sscc = false;
        }

        public override int ActionId => FnsDocumentList.unit_append.id;

        public override string Name => FnsDocumentList.unit_append.name;

        public override string ToString()
        {
            var x = CreateRequest();
            x.Add(new XElement("sscc", sscc));
            // Uses the same switch as the extract report: one tag for every entry, sgtin unless
            // is_sscc is set.
            x.Add(new XElement("content",
                this.is_sscc
                    ? this.content.Select(k => new XElement("sscc", k))
                    : this.content.Select(k => new XElement("sgtin", k))));
            return AddRoot(x).ToString();
        }
    }
}
