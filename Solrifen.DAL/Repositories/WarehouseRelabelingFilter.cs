/*
 * Carries a batch id, a date string, a date-sort flag and direction_asc, which the constructor
 * sets to true so order ascends unless cleared.
 */
using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
    public class WarehouseRelabelingFilter : IFilter
    {
        public WarehouseRelabelingFilter()
        {
            sort_by_date = false;
            direction_asc = true;
        }
        public int? batch_id { get; set; }
        public bool direction_asc { get; set; }
        public string date { get; set; }
        public bool sort_by_date { get; set; }
    }
}
