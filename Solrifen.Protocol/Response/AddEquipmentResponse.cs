/*
 * Names the reply to an add-equipment request; everything beyond the GetName string comes from the
 * SimpleResponse base.
 */
using System.Xml.Linq;

namespace Solrifen.Protocol.Response
{
    public class AddEquipmentResponse : SimpleResponse
    {
        public AddEquipmentResponse(string id) : base(id)
        {
            
        }

        public AddEquipmentResponse(XDocument xml) : base(xml)
        {
            
        }

        public override string GetName()
        {
            return "add-equipment-response";
        }

    }
}
