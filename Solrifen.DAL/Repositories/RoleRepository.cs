/*
 * Gives RepositoryBase the role filter and sort order that its Count, Find and paging use.
 */
using System.Linq;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
    /// <summary>
    /// Repository over role, keyed by role_id; roles are found by their exact name.
    /// </summary>
    public class RoleRepository : RepositoryBase<role>
    {
        public RoleRepository(SolrifenContext context) : base(context, context.role) { }

        protected override IQueryable<role> ApplyFilter(IQueryable<role> query, IFilter filter)
        {
            // The filter must be a RoleFilter; any other type leaves f null.
            var f = filter as RoleFilter;
            // Null and empty names both return the query unchanged.
            return string.IsNullOrEmpty(f.RoleName) ? query : query.Where(s => s.role_name == f.RoleName);
        }

        protected override IOrderedQueryable<role> ApplySortOrder(IQueryable<role> query, IFilter filter)
        {
            // The filter is not read here, so roles always come in name order.
            return query.OrderBy(s => s.role_name);
        }
    }
}
