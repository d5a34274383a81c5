/*
 * Names the reply to an interrupt-production request; apart from the GetName string, it inherits
 * all behaviour from SimpleResponse.
 */
using System.Xml.Linq;

namespace Solrifen.Protocol.Response
{
    public class InterruptProductionResponse : SimpleResponse
    {
        public InterruptProductionResponse(string id) : base(id)
        {
            
        }

        public InterruptProductionResponse(XDocument xml) : base(xml)
        {
            
        }

        public override string GetName()
        {
            return "interrupt-production-response";
        }


    }
}
