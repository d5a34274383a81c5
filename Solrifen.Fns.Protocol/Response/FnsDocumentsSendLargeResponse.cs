/*
 * Pairs a link string with a document_id string.
 */
namespace Solrifen.Fns.Protocol.Response
{
    public class FnsDocumentsSendLargeResponse : FnsBasicResponse
    {
        public string link { get; set; }
        public string document_id { get; set; }
    }
}
