/*
 * Endpoint-only request; with Url excluded, its JSON body is an empty object.
 */
namespace Solrifen.Fns.Protocol.Request
{
    public class FnsGetDocSizeRequest : FnsBasicRequest
    {
        public override string Url => "documents/doc_size";
    }
}
