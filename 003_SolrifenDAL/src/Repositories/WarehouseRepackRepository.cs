using System.Linq;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
    /// <summary>
    /// Repository over repack records; the date is that of the parent warehouse record.
    /// </summary>
    public class WarehouseRepackRepository : RepositoryBase<warehouse_repack>
    {
        public WarehouseRepackRepository(SolrifenContext context) : base(context, context.warehouse_repack) { }

        protected override IQueryable<warehouse_repack> ApplyFilter(IQueryable<warehouse_repack> query, IFilter filter)
        {
            var f = filter as WarehouseRepackFilter;
            if (!string.IsNullOrEmpty(f.date))
            {
                var day = Day(f.date, out var next);
                query = query.Where(s => s.warehouse.date >= day && s.warehouse.date < next);
            }
            if (!string.IsNullOrEmpty(f.serial))
                query = f.serial_strict ? query.Where(s => s.package_serial == f.serial) : query.Where(s => s.package_serial.Contains(f.serial));
            if (f.package_id != null) query = query.Where(s => s.package_id == f.package_id);
            if (f.package_type != null) query = query.Where(s => s.package_type == f.package_type);
            return query;
        }

        protected override IOrderedQueryable<warehouse_repack> ApplySortOrder(IQueryable<warehouse_repack> query, IFilter filter)
        {
            var f = filter as WarehouseRepackFilter;
            return f.sort_by_date ? Sort(query, s => s.warehouse.date, f.direction_asc) : Sort(query, s => s.id, f.direction_asc);
        }
    }
}
