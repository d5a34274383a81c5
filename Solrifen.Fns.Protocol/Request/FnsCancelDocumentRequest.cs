namespace Solrifen.Fns.Protocol.Request
{
    /// <summary>
    /// отклонение документа
    /// </summary>
    public class FnsCancelDocumentRequest : FnsBasicRequest
    {
        /// <summary>
        /// Both identifiers travel in the body.
        /// </summary>
        public override string Url => "documents/cancel";
        /// <summary>
        /// Идентификатор ЭД
        /// </summary>
        public string document_id { get; set; }
        /// <summary>
        /// Идентификатор запроса
        /// </summary>
        public string request_id { get; set; }
    }
}
