/*
 * Carries the criteria and sort choices for a warehouse withdrawal query. The constructor clears
 * all four sort flags.
 */
using System.Linq.Expressions;
using System.Data.Entity;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
    public class WarehouseWithdrawalFilter : IFilter
    {
        public WarehouseWithdrawalFilter()
        {
            sort_by_date = false;
            sort_by_id = false;
            sort_by_doc_number = false;
            sort_by_status = false;
        }

        /// <summary>
        /// Nullable status and batch_id let a caller leave either criterion unset.
        /// </summary>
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
