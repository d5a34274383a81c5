/*
 * Filter for withdrawal searches by status, date string, document number and batch, plus four sort
 * flags.
 */
using Solrifen.BLL.Interfaces;

namespace Solrifen.BLL.DTO
{
    public class WarehouseWithdrawalFilterDTO : IFilterDTO
    {
        /// <summary>
        /// Only restates the false defaults; direction is not set here and stays null.
        /// </summary>
        public WarehouseWithdrawalFilterDTO()
        {
            sort_by_date = false;
            sort_by_id = false;
            sort_by_doc_number = false;
            sort_by_status = false;
        }

        public int? status { get; set; }

        public string date { get; set; }

        public string doc_number { get; set; }

        public int? batch_id { get; set; }

        public bool sort_by_date { get; set; }
        public bool sort_by_id { get; set; }
        public bool sort_by_doc_number { get; set; }
        public bool sort_by_status { get; set; }
        /// <summary>
        /// Unlike the other filter DTOs, this is a string rather than a direction_asc bool, so its
        /// accepted values depend on the code that reads it.
        /// </summary>
        public string direction { get; set; }
    }
}
