using System.Xml.Linq;

namespace Solrifen.Protocol.Response
{
    /// <summary>
    /// Names the reply to a check-equipment request; apart from the GetName string, it inherits all
    /// behaviour from SimpleResponse.
    /// </summary>
    public class CheckEquipmentResponse : SimpleResponse
    {
        public CheckEquipmentResponse(string id) : base(id)
        {
            
        }

        public CheckEquipmentResponse(XDocument xml) : base(xml)
        {
            
        }

        public override string GetName()
        {
            return "check-equipment-response";
        }
    }
}
