using System.Linq;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
    /// <summary>
    /// Repository over pack records; the date is that of the parent warehouse record.
    /// </summary>
    public class WarehousePackRepository : RepositoryBase<warehouse_pack>
    {
        public WarehousePackRepository(SolrifenContext context) : base(context, context.warehouse_pack) { }

        protected override IQueryable<warehouse_pack> ApplyFilter(IQueryable<warehouse_pack> query, IFilter filter)
        {
            var f = filter as WarehousePackFilter;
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

        protected override IOrderedQueryable<warehouse_pack> ApplySortOrder(IQueryable<warehouse_pack> query, IFilter filter)
        {
            var f = filter as WarehousePackFilter;
            return f.sort_by_date ? Sort(query, s => s.warehouse.date, f.direction_asc) : Sort(query, s => s.id, f.direction_asc);
        }
    }
}
