/*
 * Carries one field, link, which is serialized as a JSON string.
 */
namespace Solrifen.Fns.Protocol.Response
{
    public class FnsDocumentsDownloadResponse : FnsBasicResponse
    {
        public string link { get; set; }
    }
}
