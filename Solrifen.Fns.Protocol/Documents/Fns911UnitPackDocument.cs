/*
 * Serializes a unit_pack report with sscc placed between subject_id and operation_date. To do that
 * it uses CreateNoOperationDateRequest, adds sscc, appends the date, then the content list, and
 * AddRoot wraps the result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Solrifen.Fns.Protocol.Document;

namespace Solrifen.Fns.Protocol.Documents {
    /// <summary>
    /// Отчёт об агрегировании упаковки
    /// </summary>
    public class Fns911UnitPackDocument : FnsBasicDocument {
        public string sscc { get; set; }
        public bool by_sgtin { get; set; }

        public List<string> content { get; set; }

        public Fns911UnitPackDocument() {
            this.content = new List<string>();
            // Unlike the other reports, true is the default here and tags entries as sgtin. Set it
            // to false to write them as sscc.
            this.by_sgtin = true;
        }

        public override int ActionId => FnsDocumentList.unit_pack.id;

        public override string Name => FnsDocumentList.unit_pack.name;

        public override string ToString() {

            XElement x = this.CreateNoOperationDateRequest();
            x.Add(new XElement("sscc", this.sscc));
            AddOperationDate(x);
            x.Add(new XElement("content", this.content.Select(k => this.by_sgtin ? new XElement("sgtin", k) : new XElement("sscc", k))));
            return this.AddRoot(x).ToString();
        }
    }
}
