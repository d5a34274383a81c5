/*
 * Serializes a relabeling report: the base request plus one relabeling_detail element that holds
 * each FnsRelabelingItem's own ToXml output in list order, all wrapped by AddRoot.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Solrifen.Fns.Protocol.Document;
using Solrifen.Fns.Protocol.Logic;

namespace Solrifen.Fns.Protocol.Documents {
    /// <summary>
    /// (811)
    /// Отчёт о перемаркировкe
    /// </summary>
    public class Fns811RelabelingDocument : FnsBasicDocument {
        public List<FnsRelabelingItem> relabeling { get; set; }

        public Fns811RelabelingDocument() {
            this.relabeling = new List<FnsRelabelingItem>();
        }

        public override int ActionId => FnsDocumentList.relabeling.id;

        public override string Name => FnsDocumentList.relabeling.name;

        public override string ToString() {
            XElement x = this.CreateRequest();
            // Each item decides its own XML. An empty list still writes an empty relabeling_detail
            // element.
            x.Add(new XElement("relabeling_detail", this.relabeling.Select(k => k.ToXml())));
            return this.AddRoot(x).ToString();
        }
    }
}
