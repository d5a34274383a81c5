/*
 * Filters relabeling records by day and batch and sorts them by the parent warehouse date or by
 * id, for RepositoryBase to count, page and list.
 */
using System.Linq;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
    /// <summary>
    /// Repository over relabeling records; the date is that of the parent warehouse record.
    /// </summary>
    public class WarehouseRelabelingRepository : RepositoryBase<warehouse_relabeling>
    {
        public WarehouseRelabelingRepository(SolrifenContext context) : base(context, context.warehouse_relabeling) { }

        protected override IQueryable<warehouse_relabeling> ApplyFilter(IQueryable<warehouse_relabeling> query, IFilter filter)
        {
            // The filter must be a WarehouseRelabelingFilter; any other type leaves f null.
            var f = filter as WarehouseRelabelingFilter;
            if (!string.IsNullOrEmpty(f.date))
            {
                // Day gives midnight of the given day and, in next, the following midnight; a date
                // not in yyyy-MM-dd form gives day 1 of year 1.
                var day = Day(f.date, out var next);
                // Reading warehouse.date through the navigation joins the parent record in the
                // query.
                query = query.Where(s => s.warehouse.date >= day && s.warehouse.date < next);
            }
            // Null skips the batch test, so a relabeling with no batch is listed only when
            // batch_id is not set.
            if (f.batch_id != null) query = query.Where(s => s.batch_id == f.batch_id);
            return query;
        }

        protected override IOrderedQueryable<warehouse_relabeling> ApplySortOrder(IQueryable<warehouse_relabeling> query, IFilter filter)
        {
            var f = filter as WarehouseRelabelingFilter;
            // Any flag other than sort_by_date is not read here; the direction applies to both
            // keys.
            return f.sort_by_date ? Sort(query, s => s.warehouse.date, f.direction_asc) : Sort(query, s => s.id, f.direction_asc);
        }
    }
}
