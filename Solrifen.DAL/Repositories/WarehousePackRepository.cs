using Solrifen.DAL.Entities;

namespace Solrifen.DAL.Repositories
{
    /// <summary>
    /// Repository over pack records, filtered by a WarehousePackFilter.
    /// </summary>
    public class WarehousePackRepository : WarehousePackageRepository<warehouse_pack>
    {
        public WarehousePackRepository(SolrifenContext context)
            : base(context, context.warehouse_pack, s => s.warehouse.date, s => s.package_serial, s => s.package_id, s => s.package_type, s => s.id) { }
    }
}
