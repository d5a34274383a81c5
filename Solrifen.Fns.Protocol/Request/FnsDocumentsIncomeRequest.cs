using Solrifen.Fns.Protocol.Logic;

namespace Solrifen.Fns.Protocol.Request
{
    /// <summary>
    /// входящие документы
    /// </summary>
    public class FnsDocumentsIncomeRequest : FnsBasicRequest
    {
        /// <summary>
        /// Paged income query: start_from is the offset and count the page size; a null filter is
        /// serialized as null.
        /// </summary>
        public override string Url => "documents/income";
        /// <summary>
        /// для фильтрации по параметрам документа
        /// </summary>
        public FnsDocFilter filter { get; set; }
        /// <summary>
        /// index документа для старта
        /// </summary>
        public int start_from { get; set; }
        /// <summary>
        /// количество документов
        /// </summary>
        public int count { get; set; }
    }
}
