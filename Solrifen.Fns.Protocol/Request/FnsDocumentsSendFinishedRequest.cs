namespace Solrifen.Fns.Protocol.Request
{
    /// <summary>
    /// подтверждение выгрузки больших документов
    /// </summary>
    public class FnsDocumentsSendFinishedRequest : FnsBasicRequest
    {
        /// <summary>
        /// Confirms that a large document upload has finished.
        /// </summary>
        public override string Url => "documents/send_finished";
        /// <summary>
        /// Идентификатор ЭД
        /// </summary>
        public string document_id { get; set; }
    }
}
