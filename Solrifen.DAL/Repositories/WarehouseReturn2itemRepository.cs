using System.Linq;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
    /// <summary>
    /// Repository over return line items; like the other line-item repositories it has no filter,
    /// so Count and Find take every item.
    /// </summary>
    public class WarehouseReturn2itemRepository : RepositoryBase<warehouse_return2item>
    {
        public WarehouseReturn2itemRepository(SolrifenContext context) : base(context, context.warehouse_return2item) { }

        protected override IQueryable<warehouse_return2item> ApplyFilter(IQueryable<warehouse_return2item> query, IFilter filter)
        {
            return query;
        }

        protected override IOrderedQueryable<warehouse_return2item> ApplySortOrder(IQueryable<warehouse_return2item> query, IFilter filter)
        {
            return query.OrderBy(s => s.id);
        }
    }
}
