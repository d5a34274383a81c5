/*
 * Holds a client_id and client_secret pair as JSON strings.
 */
using Solrifen.Fns.Protocol.Response;

namespace Solrifen.Fns.Protocol.Response
{
    public class FnsRegistrationSystemResponse : FnsBasicResponse
    {
        public string client_secret { get; set; }
        public string client_id { get; set; }
    }
}
