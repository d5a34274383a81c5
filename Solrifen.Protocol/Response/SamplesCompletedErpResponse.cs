/*
 * Adds nothing to SimpleResponse except its underscore-separated wire name,
 * samples_completed_erp_response, which ResponseParser matches exactly.
 */
using System.Xml.Linq;

namespace Solrifen.Protocol.Response
{
    public class SamplesCompletedErpResponse : SimpleResponse
    {
        public SamplesCompletedErpResponse(string id)
            : base(id)
        {

        }

        public SamplesCompletedErpResponse(XDocument xml)
            : base(xml)
        {

        }

        public override string GetName()
        {
            return "samples_completed_erp_response";
        }
    }
}
