using Solrifen.Fns.Protocol.Logic;

namespace Solrifen.Fns.Protocol.Request
{
    /// <summary>
    /// список пользователей по фильтру
    /// </summary>
    public class FnsUsersFindRequest : FnsBasicRequest
    {
        /// <summary>
        /// Paged user search: start_from is the offset, count the page size.
        /// </summary>
        public override string Url => "users/find";
        /// <summary>
        /// Фильтр по параметрам пользователя
        /// </summary>
        public FnsUserInfo user_filter { get; set; }
        /// <summary>
        /// Метонахождние
        /// </summary>
        public int start_from { get; set; }
        /// <summary>
        /// количество данных в ответе
        /// </summary>
        public int count { get; set; }

    }
}
