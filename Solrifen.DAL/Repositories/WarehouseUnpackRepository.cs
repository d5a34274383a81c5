using Solrifen.DAL.Entities;

namespace Solrifen.DAL.Repositories
{
    /// <summary>
    /// Repository over unpack records, filtered by a WarehouseUnpackFilter.
    /// </summary>
    public class WarehouseUnpackRepository : WarehousePackageRepository<warehouse_unpack>
    {
        public WarehouseUnpackRepository(SolrifenContext context)
            : base(context, context.warehouse_unpack, s => s.warehouse.date, s => s.package_serial, s => s.package_id, s => s.package_type, s => s.id) { }
    }
}
