/*
 * Gives the add-package response its protocol name; serialization and parsing come from
 * SimpleResponse, which receives the id or XDocument unchanged.
 */
using System.Xml.Linq;

namespace Solrifen.Protocol.Response
{
    public class AddPackageResponse : SimpleResponse
    {
        public AddPackageResponse(string id) : base(id)
        {
        }

        public AddPackageResponse(XDocument xml) : base(xml)
        {
        }
        public override string GetName() { return "add-package-response"; }
    }
}
