/*
 * Wraps a single user object under the key user.
 */
using Solrifen.Fns.Protocol.Logic;
using Newtonsoft.Json;

namespace Solrifen.Fns.Protocol.Response
{
    public class FnsUserInfoResponse : FnsBasicResponse
    {
        public user user { get; set; }
    }
}
