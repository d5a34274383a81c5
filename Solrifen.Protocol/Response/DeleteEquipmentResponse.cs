using System.Xml.Linq;

namespace Solrifen.Protocol.Response
{
    /// <summary>
    /// Names the reply to a delete-equipment request; apart from the GetName string, it inherits
    /// all behaviour from SimpleResponse.
    /// </summary>
    public class DeleteEquipmentResponse : SimpleResponse
    {
        public DeleteEquipmentResponse(string id) : base(id)
        {
            
        }

        public DeleteEquipmentResponse(XDocument xml) : base(xml)
        {

        }

        public override string GetName()
        {
            return "delete-equipment-response";
        }
    }
}
