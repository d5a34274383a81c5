using System.Linq;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
    /// <summary>
    /// Repository over unpack records; the date is that of the parent warehouse record.
    /// </summary>
    public class WarehouseUnpackRepository : RepositoryBase<warehouse_unpack>
    {
        public WarehouseUnpackRepository(SolrifenContext context) : base(context, context.warehouse_unpack) { }

        protected override IQueryable<warehouse_unpack> ApplyFilter(IQueryable<warehouse_unpack> query, IFilter filter)
        {
            var f = filter as WarehouseUnpackFilter;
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

        protected override IOrderedQueryable<warehouse_unpack> ApplySortOrder(IQueryable<warehouse_unpack> query, IFilter filter)
        {
            var f = filter as WarehouseUnpackFilter;
            return f.sort_by_date ? Sort(query, s => s.warehouse.date, f.direction_asc) : Sort(query, s => s.id, f.direction_asc);
        }
    }
}
