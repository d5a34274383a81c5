using Solrifen.Fns.Protocol.Logic;
using Newtonsoft.Json;

namespace Solrifen.Fns.Protocol.Request
{
    public class FnsRightsListRequest : FnsBasicRequest
    {
        /// <summary>
        /// Paged group list with an optional group filter.
        /// </summary>
        public override string Url => "rights/list";
        /// <summary>
        /// Фильтр по параметрам группы
        /// </summary>
        public FnsGroupInfo group_filter { get; set; }
       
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
