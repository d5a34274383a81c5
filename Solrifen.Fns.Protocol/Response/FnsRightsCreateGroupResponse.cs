/*
 * Carries one group_id string in its JSON form.
 */
using Solrifen.Fns.Protocol.Response;

namespace Solrifen.Fns.Protocol.Response
{
    public class FnsRightsCreateGroupResponse : FnsBasicResponse
    {
        public string group_id { get; set; }
    }
}
