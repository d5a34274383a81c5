/*
 * Download request for one document, whose id travels only in the path.
 */
namespace Solrifen.Fns.Protocol.Request
{
    /// <summary>
    /// загрузка документа
    /// </summary>
    public class FnsDocumentsDownloadRequest : FnsBasicRequest
    {
        public override string Url => $"documents/download/{document_id}";

        /// <summary>
        /// Индентификатор ЭД
        /// </summary>
        public string document_id { get; set; }

        /// <summary>
        /// With both Url and document_id excluded, ToJson yields an empty JSON object.
        /// </summary>
        public bool ShouldSerializedocument_id()
        {
            return false;
        }
    }
}
