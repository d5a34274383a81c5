namespace Solrifen.Fns.Protocol.Request
{
    public class FnsSendDocumentRequest : FnsBasicRequest
    {
        /// <summary>
        /// Sends a document with its signature in a single request.
        /// </summary>
        public override string Url => "documents/send";
        /// <summary>
        /// тип документа
        /// </summary>
        public int doc_type { get; set; }

        /// <summary>
        /// Документ
        /// </summary>
        public string document { get; set; }
        /// <summary>
        /// Подпись
        /// </summary>
        public string sign { get; set; }
        /// <summary>
        /// Идентификатор запроса
        /// </summary>
        public string request_id { get; set; }
    }
}
