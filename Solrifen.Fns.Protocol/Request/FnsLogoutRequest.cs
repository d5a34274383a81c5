/*
 * Logout request with no fields; it serializes to an empty JSON object.
 */
namespace Solrifen.Fns.Protocol.Request
{
    public class FnsLogoutRequest : FnsBasicRequest
    {
        public override string Url => "auth/logout";
    }
}
