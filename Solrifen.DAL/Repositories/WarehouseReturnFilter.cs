using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
    /// <summary>
    /// Filter for returns. All sort flags start off false.
    /// </summary>
    public class WarehouseReturnFilter : IFilter
    {
        public WarehouseReturnFilter()
        {
            sort_by_date = false;
            sort_by_id = false;
            sort_by_status = false;
        }

        public int? status { get; set; }
        public string date { get; set; }
        public int? batch_id { get; set; }
        public bool sort_by_date { get; set; }
        public bool sort_by_id { get; set; }
        public bool sort_by_status { get; set; }
        /// <summary>
        /// "asc" sorts ascending; anything else sorts descending.
        /// </summary>
        public string direction { get; set; }
    }
}
