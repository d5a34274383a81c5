/*
 * Serializes a multi_pack report. One flag chooses both the wrapper element, by_sscc or by_sgtin,
 * and the child tag inside every detail, so a document is either all sscc or all sgtin.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Solrifen.Fns.Protocol.Document;

namespace Solrifen.Fns.Protocol.Documents {
    /// <summary>
    /// (915)
    /// Отчёт об агрегировании упаковок набора
    /// </summary>
    public class Fns915MultiPackDocument : FnsBasicDocument {
        public bool by_sscc {get; set; }
        public string sscc {get; set; }
        public List<FnsDetail> detail {get; set; }

        public Fns915MultiPackDocument() : base() {
            this.detail = new List<FnsDetail>();
            this.by_sscc = false;
        }

        #region class FnsDetail

        public class FnsDetail {
            public FnsDetail() {
                this.content = new List<string>();
            }
            public string sscc {get; set; }
            public List<string> content {get; set; }

            /// <summary>
            /// by_sscc comes from the owning document, so all details share it. Example: with
            /// false, sscc A and content x, y, this gives a detail with sscc A and a content
            /// element holding sgtin x and sgtin y.
            /// </summary>
            public XElement ToXml(bool by_sscc) {
                return new XElement("detail",
                    new XElement("sscc", this.sscc),
                    new XElement("content", by_sscc ? this.content.Select(k => new XElement("sscc", k)) : this.content.Select(k => new XElement("sgtin", k))));
            }
        }
        #endregion

        public override int ActionId => FnsDocumentList.multi_pack.id;

        public override string Name => FnsDocumentList.multi_pack.name;

        public override string ToString() {
            XElement x = this.CreateRequest();
            // The wrapper name and the child tags use the same flag, which keeps them consistent.
            XElement t = this.by_sscc ? new XElement("by_sscc") : new XElement("by_sgtin");
            t.Add(this.detail.Select(k => k.ToXml(this.by_sscc)));
            x.Add(t);
            return this.AddRoot(x).ToString();
        }
    }
}
