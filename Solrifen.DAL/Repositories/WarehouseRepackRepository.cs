using Solrifen.DAL.Entities;

namespace Solrifen.DAL.Repositories
{
    /// <summary>
    /// Repository over repack records, filtered by a WarehouseRepackFilter.
    /// </summary>
    public class WarehouseRepackRepository : WarehousePackageRepository<warehouse_repack>
    {
        public WarehouseRepackRepository(SolrifenContext context)
            : base(context, context.warehouse_repack, s => s.warehouse.date, s => s.package_serial, s => s.package_id, s => s.package_type, s => s.id) { }
    }
}
