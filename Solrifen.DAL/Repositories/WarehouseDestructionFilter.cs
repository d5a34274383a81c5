/*
 * Criteria and sort options for querying warehouse destruction records: optional status, date,
 * document number and batch id, plus one flag per sortable field and a direction string.
 */
using System.Linq.Expressions;

using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
    public class WarehouseDestructionFilter : IFilter
    {
        /// <summary>
        /// Every sort flag starts false, and the criteria and direction stay null until a caller
        /// sets them.
        /// </summary>
        public WarehouseDestructionFilter()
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
        // sort by
        public bool sort_by_date { get; set; }

        public bool sort_by_id { get; set; }

        public bool sort_by_doc_number { get; set; }

        public bool sort_by_status { get; set; }

        public string direction { get; set; }

    }
}
