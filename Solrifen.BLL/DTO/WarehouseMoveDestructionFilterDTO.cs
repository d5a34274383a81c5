/*
 * Carries move-to-destruction list criteria: optional status and batch id, date and
 * document-number strings, four sort flags and a direction string.
 */
using Solrifen.BLL.Interfaces;

namespace Solrifen.BLL.DTO
{
    public class WarehouseMoveDestructionFilterDTO: IFilterDTO
    {
        /// <summary>
        /// Sets the sort flags false, their default already, so no sort column starts chosen.
        /// </summary>
        public WarehouseMoveDestructionFilterDTO()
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
