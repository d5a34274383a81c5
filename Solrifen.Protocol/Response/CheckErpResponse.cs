using System.Xml.Linq;

namespace Solrifen.Protocol.Response
{
    /// <summary>
    /// Names the reply to a check-erp request; apart from the GetName string, it inherits all
    /// behaviour from SimpleResponse.
    /// </summary>
    public class CheckErpResponse : SimpleResponse
    {
        public CheckErpResponse(string id) : base(id)
        {
            
        }

        public CheckErpResponse(XDocument xml) : base(xml)
        {
            
        }

        public override string GetName()
        {
            return "check-erp-response";
        }
    }
}
