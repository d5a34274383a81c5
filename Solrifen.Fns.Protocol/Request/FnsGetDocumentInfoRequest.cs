using Solrifen.Fns.Protocol.Interface;
using Solrifen.Fns.Protocol.Response;

namespace Solrifen.Fns.Protocol.Request
{
    /// <summary>
    /// запрос информации о документе
    /// </summary>
    public class FnsGetDocumentInfoRequest : FnsBasicRequest
    {
        /// <summary>
        /// document_id goes in the address only; user_id remains in the body.
        /// </summary>
        public override string Url => $"documents/{document_id}";
        /// <summary>
        /// Идентификатор ЭД
        /// </summary>
        public string document_id { get; set; }
        /// <summary>
        /// идентификатор пользователя
        /// </summary>
        public string user_id { get; set; }
        public bool ShouldSerializedocument_id()
        {
            return false;
        }
    }
}
