/*
 * Builds the XML request that registers control samples. ToString adds the sample type and one
 * sgtin element per entry in signs to the request from CreateRequest, then wraps it in AddRoot.
 * gtin is never written as its own element; it only prefixes each sgtin.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Solrifen.Fns.Protocol.Document
{
    public class Fns312RegisterControlSamplesDocument : FnsBasicDocument
    {
        public Fns312RegisterControlSamplesDocument()
        {
            signs = new List<string>();
        }

        public int control_samples_type { get; set; }
        public string gtin { get; set; }
        public List<string> signs { get; set; }

        public override int ActionId
        {
            get { return FnsDocumentList.register_control_samples.id; }
        }

        public override string Name
        {
            get { return FnsDocumentList.register_control_samples.name; }
        }

        public override string ToString()
        {
            XElement request = CreateRequest();
            request.Add(new XElement("control_samples_type", control_samples_type));
            // Hides the signs property, so the loop reads this.signs.
            var signs = new XElement("signs");
            request.Add(signs);
            foreach (var sign in this.signs)
            {
                signs.Add(new XElement("sgtin", gtin + sign));
            }
            return AddRoot(request).ToString();
        }
    }
}
