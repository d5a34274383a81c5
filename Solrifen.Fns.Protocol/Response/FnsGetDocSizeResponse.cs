/*
 * Carries doc_size as an int, which is written as a JSON number.
 */
using Solrifen.Fns.Protocol.Response;

namespace Solrifen.Fns.Protocol.Response
{
    public class FnsGetDocSizeResponse : FnsBasicResponse
    {
        public int doc_size { get; set; }
    }
}
