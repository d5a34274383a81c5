/*
 * Group removal request; group_id appears only in the path, which leaves an empty JSON body.
 */
namespace Solrifen.Fns.Protocol.Request
{
    public class FnsRightsDeleteRequest : FnsBasicRequest
    {
        public override string Url => $"rights/{group_id}";
        public string group_id { get; set; }

        public bool ShouldSerializegroup_id()
        {
            return false;
        }
    }
}
