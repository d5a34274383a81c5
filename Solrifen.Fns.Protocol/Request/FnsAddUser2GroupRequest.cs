/*
 * Adds user_id to the group named in Url; ShouldSerializegroup_id keeps group_id out of the JSON
 * body.
 */
namespace Solrifen.Fns.Protocol.Request
{
    public class FnsAddUser2GroupRequest : FnsBasicRequest
    {
        public override string Url => $"rights/{group_id}/user_add";
        public string group_id { get; set; }
        public string user_id { get; set; }

        public bool ShouldSerializegroup_id()
        {
            return false;
        }
    }
}
