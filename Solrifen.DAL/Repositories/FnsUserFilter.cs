/*
 * Criteria for FnsUserRepository queries: a list of ids, a list of statuses and a default flag,
 * each null when unset. Only one of them is applied per query.
 */
using System.Linq.Expressions;
using System.Collections.Generic;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
    public class FnsUserFilter : IFilter
    {
        public FnsUserFilter()
        {
            id_list = null;
            is_default = null;
            status_list = null;
        }

        /// <summary>
        /// A null or empty list means the ids are not used as a criterion.
        /// </summary>
        public IEnumerable<int> id_list { get; set; }

        public IEnumerable<int> status_list { get; set; }

        public bool? is_default { get; set; }
    }
}
