namespace Solrifen.Fns.Protocol.Request
{
    /// <summary>
    /// запрос документов по request_id
    /// </summary>
    public class FnsGetDocumentsRequest : FnsBasicRequest
    {
        /// <summary>
        /// request_id goes in the address and is excluded from the body.
        /// </summary>
        public override string Url => $"documents/request/{request_id}";
        /// <summary>
        /// Уникальный идентификатор запроса пользователя
        /// </summary>
        public string request_id { get; set; }

        public bool ShouldSerializerequest_id()
        {
            return false;
        }
    }
}
