/*
 * Filters relabeling documents by an optional batch id and a date string, with one date sort flag.
 */
using Solrifen.BLL.Interfaces;

namespace Solrifen.BLL.DTO
{
    public class WarehouseRelabelingFilterDTO: IFilterDTO
    {
        /// <summary>
        /// New filters sort ascending by default.
        /// </summary>
        public WarehouseRelabelingFilterDTO()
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
