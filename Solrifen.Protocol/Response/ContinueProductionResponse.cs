using System.Xml.Linq;

namespace Solrifen.Protocol.Response
{
    /// <summary>
    /// Names the reply to a continue-production request; apart from the GetName string, it inherits
    /// all behaviour from SimpleResponse.
    /// </summary>
    public class ContinueProductionResponse : SimpleResponse
    {
        public ContinueProductionResponse(string id) : base(id)
        {
            
        }

        public ContinueProductionResponse(XDocument xml) : base(xml)
        {
            
        }

        public override string GetName()
        {
            return "continue-production-response";
        }
    }
}
