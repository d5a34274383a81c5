/*
 * A SimpleResponse named update-equipment-response, carrying a success flag and a description for
 * an equipment update.
 */
using System.Xml.Linq;

namespace Solrifen.Protocol.Response
{
    public class UpdateEquipmentResponse : SimpleResponse
    {
        public UpdateEquipmentResponse(string id)
            : base(id)
        {

        }

        public UpdateEquipmentResponse(XDocument xml)
            : base(xml)
        {

        }

        public override string GetName()
        {
            return "update-equipment-response";
        }
    }
}
