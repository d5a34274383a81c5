/*
 * Builds a query_kiz_info request from the base request plus whichever of sgtin, sscc_down and
 * sscc_up are set. session_ui goes on the documents wrapper, not inside the report.
 */
using System.Xml.Linq;
using Solrifen.Fns.Protocol.Document;

namespace Solrifen.Fns.Protocol.Documents {
    public class Fns210QueryKizInfoDocument : FnsBasicDocument {
        public string sgtin { get; set; }
        public string sscc_down { get; set; }
        public string sscc_up { get; set; }
        public string session_ui { get; set; }

        public override int ActionId => FnsDocumentList.query_kiz_info.id;

        public override string Name => FnsDocumentList.query_kiz_info.name;

        public override string ToString() {
            var x = this.CreateRequest();
            // Each code is optional, and null or empty values are skipped. If all three are empty,
            // only subject_id and operation_date remain.
            if (!string.IsNullOrEmpty(this.sgtin)
                ) { x.Add(new XElement("sgtin", this.sgtin));
            }
            if (!string.IsNullOrEmpty(this.sscc_down)
                ) { x.Add(new XElement("sscc_down", this.sscc_down));
            }
            if (!string.IsNullOrEmpty(this.sscc_up)
                ) { x.Add(new XElement("sscc_up", this.sscc_up));
            }

            var o = this.AddRoot(x);
            // SetAttributeValue with a null value adds nothing, so when session_ui is missing the
            // wrapper has no such attribute.
            o.SetAttributeValue("session_ui", this.session_ui);
            return o.ToString();
        }
    }
}
