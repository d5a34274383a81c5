using System.Linq;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
    /// <summary>
    /// Repository over returns; status and date are those of the parent warehouse record, and a
    /// batch matches through the return's line items.
    /// </summary>
    public class WarehouseReturnRepository : RepositoryBase<warehouse_return>
    {
        public WarehouseReturnRepository(SolrifenContext context) : base(context, context.warehouse_return) { }

        protected override IQueryable<warehouse_return> ApplyFilter(IQueryable<warehouse_return> query, IFilter filter)
        {
            var f = filter as WarehouseReturnFilter;
            if (!string.IsNullOrEmpty(f.date))
            {
                var day = Day(f.date, out var next);
                query = query.Where(s => s.warehouse.date >= day && s.warehouse.date < next);
            }
            if (f.status != null) query = query.Where(s => s.warehouse.status == f.status);
            if (f.batch_id != null) query = query.Where(s => s.warehouse_return2item.Any(i => i.batch_id == f.batch_id));
            return query;
        }

        /// <summary>
        /// The first set flag wins, in the order date, id, status; any direction other than
        /// exactly "asc" sorts descending.
        /// </summary>
        protected override IOrderedQueryable<warehouse_return> ApplySortOrder(IQueryable<warehouse_return> query, IFilter filter)
        {
            var f = filter as WarehouseReturnFilter;
            var asc = f.direction == "asc";
            if (f.sort_by_date) return Sort(query, s => s.warehouse.date, asc);
            if (f.sort_by_status && !f.sort_by_id) return Sort(query, s => s.warehouse.status, asc);
            return Sort(query, s => s.id, asc);
        }
    }
}
