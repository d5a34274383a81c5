namespace Solrifen.Fns.Protocol.Request
{
    /// <summary>
    /// большие документы
    /// </summary>
    public class FnsDocumentsSendLargeRequest : FnsBasicRequest
    {
        /// <summary>
        /// Requests an upload slot for a large document, sending its precomputed sign and hash
        /// rather than the content.
        /// </summary>
        public override string Url => "documents/send_large";

        /// <summary>
        /// тип документа
        /// </summary>
        public int doc_type { get; set; }

        /// <summary>
        /// Рассчитанная подпись
        /// </summary>
        public string sign { get; set; }
        /// <summary>
        /// Рассчитанная хэш-сумма
        /// </summary>
        public string hash_sum { get; set; }
        /// <summary>
        /// Идентификатор запроса
        /// </summary>
        public string request_id { get; set; }
    }
}
