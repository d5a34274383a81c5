/*
 * A SimpleResponse named stop-production-response, carrying a success flag and a description for a
 * production stop.
 */
using System.Xml.Linq;

namespace Solrifen.Protocol.Response
{
    public class StopProductionResponse : SimpleResponse
    {
        public StopProductionResponse(string id)
            : base(id)
        {

        }

        public StopProductionResponse(XDocument xml)
            : base(xml)
        {

        }

        public override string GetName()
        {
            return "stop-production-response";
        }
    }
}
