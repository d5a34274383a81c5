/*
 * Turns a UserFilter into conditions on the user set and orders the matches by login;
 * RepositoryBase runs both for Count, Find and paging.
 */
using System.Linq;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
    /// <summary>
    /// Repository over user, keyed by user_id; writes are staged on the shared context until it is
    /// saved.
    /// </summary>
    public class UserRepository : RepositoryBase<user>
    {
        public UserRepository(SolrifenContext context) : base(context, context.user) { }

        protected override IQueryable<user> ApplyFilter(IQueryable<user> query, IFilter filter)
        {
            // The filter must be a UserFilter; any other type leaves f null.
            var f = filter as UserFilter;
            if (!string.IsNullOrEmpty(f.login)) query = query.Where(s => s.login == f.login);
            // active false is a real criterion; only null skips it.
            if (f.active != null) query = query.Where(s => s.active == f.active.Value);
            if (f.role_id != null) query = query.Where(s => s.role_id == f.role_id.Value);
            // Example: login "op" with exclude_used_id 5 matches every user named op except user
            // 5.
            if (f.exclude_used_id != null) query = query.Where(s => s.user_id != f.exclude_used_id.Value);
            return query;
        }

        protected override IOrderedQueryable<user> ApplySortOrder(IQueryable<user> query, IFilter filter)
        {
            // The filter is ignored here, so users always come in login order.
            return query.OrderBy(s => s.login);
        }
    }
}
