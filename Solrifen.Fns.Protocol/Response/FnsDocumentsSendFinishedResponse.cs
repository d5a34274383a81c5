/*
 * Carries only a request_id string in its JSON form.
 */
using Newtonsoft.Json;

namespace Solrifen.Fns.Protocol.Response
{
    public class FnsDocumentsSendFinishedResponse : FnsBasicResponse
    {
        public string request_id { get; set; }
    }
}
