using System.Xml.Linq;

namespace Solrifen.Protocol.Response
{
    /// <summary>
    /// Names the reply to a delete-order request; apart from the GetName string, it inherits all
    /// behaviour from SimpleResponse.
    /// </summary>
    public class DeleteOrderResponse : SimpleResponse
    {
        public DeleteOrderResponse(string id) : base(id)
        {
            
        }

        public DeleteOrderResponse(XDocument xml) : base(xml)
        {
            
        }

        public override string GetName()
        {
            return "delete-order-response";
        }
    }
}
