/*
 * An sscc with the details it contains, rendered as sscc_detail holding the sscc element followed
 * by one detail element per FnsDetail.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Solrifen.Fns.Protocol.Logic
{
    public class FnsSsccDetail
    {
        public FnsSsccDetail()
        {
            details = new List<FnsDetail>();
        }

        public List<FnsDetail> details { get; set; }
        public string sscc { get; set; }

        public XElement ToXml()
        {
            // An empty details list gives an sscc_detail that holds only sscc.
            return new XElement("sscc_detail",
                new XElement("sscc", this.sscc),
                this.details.Select(x => x.ToXml())
            );
        }
    }
}
