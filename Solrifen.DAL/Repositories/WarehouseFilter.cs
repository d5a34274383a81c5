using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
    /// <summary>
    /// Filter for warehouse operations. By default it is unsorted and ascending.
    /// </summary>
    public class WarehouseFilter : IFilter
    {
        public WarehouseFilter()
        {
            sort_by_id = false;
            sort_by_date = false;
            sort_by_type = false;
            sort_by_status = false;
            direction_asc = true;
        }

        public int? type { get; set; }
        public int? status { get; set; }
        /// <summary>
        /// A day in the form yyyy-MM-dd.
        /// </summary>
        public string date { get; set; }
        public bool sort_by_id { get; set; }
        public bool sort_by_date { get; set; }
        public bool sort_by_type { get; set; }
        public bool sort_by_status { get; set; }
        public bool direction_asc { get; set; }
    }
}
