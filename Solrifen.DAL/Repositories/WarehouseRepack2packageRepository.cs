using System.Linq;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
    /// <summary>
    /// Repository over the packages of a repack; its filter has no criteria, so Find lists every
    /// record by id.
    /// </summary>
    public class WarehouseRepack2packageRepository : RepositoryBase<warehouse_repack2package>
    {
        public WarehouseRepack2packageRepository(SolrifenContext context) : base(context, context.warehouse_repack2package) { }

        protected override IQueryable<warehouse_repack2package> ApplyFilter(IQueryable<warehouse_repack2package> query, IFilter filter)
        {
            return query;
        }

        protected override IOrderedQueryable<warehouse_repack2package> ApplySortOrder(IQueryable<warehouse_repack2package> query, IFilter filter)
        {
            return query.OrderBy(s => s.id);
        }
    }
}
