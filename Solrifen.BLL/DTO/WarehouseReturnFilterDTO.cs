/*
 * Carries return list criteria: optional status and batch id, a date string, three sort flags and
 * a direction string.
 */
using Solrifen.BLL.Interfaces;

namespace Solrifen.BLL.DTO
{
    public class WarehouseReturnFilterDTO: IFilterDTO
    {
        /// <summary>
        /// Sort flags are set false, their default, so no column starts chosen.
        /// </summary>
        public WarehouseReturnFilterDTO()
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
        public string direction { get; set; }
    }
}
