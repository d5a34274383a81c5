/*
 * Holds the criteria WarehouseMoveDestructionRepository reads: status, a yyyy-MM-dd date, a
 * doc_number substring and batch_id narrow the rows, and the first set sort flag with direction
 * orders them, where only "asc" ascends.
 */
using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
    public class WarehouseMoveDestructionFilter : IFilter
    {
        public WarehouseMoveDestructionFilter()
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
