/*
 * A SimpleResponse named start-production-response, carrying a success flag and a description for
 * a production start.
 */
using System.Xml.Linq;

namespace Solrifen.Protocol.Response
{
    public class StartProductionResponse : SimpleResponse
    {
        public StartProductionResponse(string id)
            : base(id)
        {

        }

        public StartProductionResponse(XDocument xml)
            : base(xml)
        {

        }

        public override string GetName()
        {
            return "start-production-response";
        }
    }
}
