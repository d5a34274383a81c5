/*
 * Group change request: group_id lives only in the path, and FnsRequestParser fills it from a bare
 * rights/{id} url, while the body carries group_change.
 */
using Solrifen.Fns.Protocol.Logic;

namespace Solrifen.Fns.Protocol.Request
{
    public class FnsRightsUpdateRequest : FnsBasicRequest
    {
        public  override string Url => $"rights/{group_id}";

        public string group_id { get; set; }

        public FnsGroupInfo group_change { get; set; }


        public bool ShouldSerializegroup_id()
        {
            return false;
        }
    }
}
