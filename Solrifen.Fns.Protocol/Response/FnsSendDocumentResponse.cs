/*
 * Carries one document_id string in its JSON form.
 */
using Solrifen.Fns.Protocol.Response;

namespace Solrifen.Fns.Protocol.Response
{
    
    public class FnsSendDocumentResponse : FnsBasicResponse
    {
        public string document_id { get; set; }
    }
}
