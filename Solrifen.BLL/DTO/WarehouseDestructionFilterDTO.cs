/*
 * Carries destruction list criteria: optional status and batch id, date and document-number
 * strings, four sort flags and a direction string.
 */
using Solrifen.BLL.Interfaces;

namespace Solrifen.BLL.DTO
{
    public class WarehouseDestructionFilterDTO: IFilterDTO
    {
        /// <summary>
        /// Sets all four sort flags false, which bools already are, so a new filter picks no sort
        /// column.
        /// </summary>
        public WarehouseDestructionFilterDTO()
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
        public string direction { get; set; }
    }
}
