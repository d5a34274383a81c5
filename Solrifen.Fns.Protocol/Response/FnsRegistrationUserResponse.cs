/*
 * Carries one user_id string in its JSON form.
 */
using Solrifen.Fns.Protocol.Response;

namespace Solrifen.Fns.Protocol.Response
{
    public class FnsRegistrationUserResponse : FnsBasicResponse
    {
        public string user_id { get; set; }
    }
}
