/*
 * Filter and sort criteria for warehouse records, with a nullable type and status, a date string
 * and one flag per sort column.
 */
using Solrifen.BLL.Interfaces;

namespace Solrifen.BLL.DTO
{
    public class WarehouseFilterDTO : IFilterDTO
    {
        /// <summary>
        /// Only direction_asc differs from its bool default, so a fresh instance requests no sort
        /// column and ascending order.
        /// </summary>
        public WarehouseFilterDTO()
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
        /// The date criterion is kept as a string, not a DateTime; its format is left to the code
        /// that reads the filter.
        /// </summary>
        public string date { get; set; }

        public bool sort_by_id { get; set; }

        public bool sort_by_date { get; set; }

        public bool sort_by_type { get; set; }

        public bool sort_by_status { get; set; }

        public bool direction_asc { get; set; }
    }
}
