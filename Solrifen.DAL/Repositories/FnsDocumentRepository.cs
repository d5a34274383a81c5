using System.Linq;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
    /// <summary>
    /// Repository over fns_document; every criterion set in the filter narrows the result
    /// (source_serial has no column of its own and is not applied).
    /// </summary>
    public class FnsDocumentRepository : RepositoryBase<fns_document>
    {
        public FnsDocumentRepository(SolrifenContext context) : base(context, context.fns_document) { }

        protected override IQueryable<fns_document> ApplyFilter(IQueryable<fns_document> query, IFilter filter)
        {
            var f = filter as FnsDocumentFilter;
            if (!string.IsNullOrEmpty(f.date))
            {
                var day = Day(f.date, out var next);
                query = query.Where(s => s.date >= day && s.date < next);
            }
            if (f.status != null) query = query.Where(s => s.status == f.status.Value);
            if (f.statusList != null && f.statusList.Count > 0) query = query.Where(s => f.statusList.Contains(s.status));
            if (f.type != null) query = query.Where(s => s.type == f.type);
            if (f.source_type != null) query = query.Where(s => s.source_type == f.source_type.Value);
            if (f.source_id != null) query = query.Where(s => s.source_id == f.source_id.Value);
            return query;
        }

        /// <summary>
        /// The first set flag wins, in the order date, status, type; otherwise by id.
        /// </summary>
        protected override IOrderedQueryable<fns_document> ApplySortOrder(IQueryable<fns_document> query, IFilter filter)
        {
            var f = filter as FnsDocumentFilter;
            if (f.sort_by_date) return Sort(query, s => s.date, f.direction_asc);
            if (f.sort_by_status) return Sort(query, s => s.status, f.direction_asc);
            if (f.sort_by_type) return Sort(query, s => s.type, f.direction_asc);
            return Sort(query, s => s.id, f.direction_asc);
        }
    }
}
