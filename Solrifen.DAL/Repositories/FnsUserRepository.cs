/*
 * Repository over fns_user on a caller-supplied SolrifenContext. Single-row methods stage adds,
 * updates and removals for the caller to save. The filter-based Count and Find build a query
 * through ApplyFilter, which applies at most one FnsUserFilter criterion, and then through
 * ApplySortOrder. The paged Find counts the matches first, normalises the offset and page size,
 * and returns one page ordered by id while change detection is off.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
    public class FnsUserRepository : IRepository<fns_user>
    {
        /// <summary>
        /// The context is shared with the caller, and nothing here saves or disposes it.
        /// </summary>
        SolrifenContext db;

        public FnsUserRepository(SolrifenContext context)
        {
            db = context;
        }

        public IEnumerable<fns_user> GetAll()
        {
            return db.fns_user;
        }

        public fns_user Get(int id)
        {
            return db.fns_user.Find(id);
        }

        public void Create(fns_user v)
        {
            db.fns_user.Add(v);
        }

        public void Update(fns_user v)
        {
            db.Entry(v).State = System.Data.Entity.EntityState.Modified;
        }

        /// <summary>
        /// The predicate becomes a database query, and ToList materialises the matches immediately.
        /// </summary>
        public IEnumerable<fns_user> Find(System.Linq.Expressions.Expression<Func<fns_user, Boolean>> predicate)
        {
            return db.fns_user.Where(predicate).ToList();
        }

        public void Delete(int id)
        {
            // Tracked entities are checked before the database. An unknown id returns null, so the
            // call does nothing.
            fns_user f = db.fns_user.Find(id);
            if (f != null)
            {
                db.fns_user.Remove(f);
            }
        }

        public void AddRange(IEnumerable<object> lst)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Counts the users matching the filter; a filter that is not an FnsUserFilter counts
        /// every user.
        /// </summary>
        public long Count(IFilter filter)
        {
            var f = filter as FnsUserFilter;
            // A null filter or a filter of another type falls back to counting every user.
            return f == null ? db.fns_user.Count() : ApplyFilter(db.fns_user, f).Count();
        }

        public IEnumerable<fns_user> Find(IFilter filter, out long count, int? skip = null, int? pageSize = null)
        {
            // Turns off change detection on the shared context for this read and restores the
            // previous setting afterwards.
            var autoDetectChanges = db.Configuration.AutoDetectChangesEnabled;
            db.Configuration.AutoDetectChangesEnabled = false;
            var query = db.fns_user as IQueryable<fns_user>;

            var f = filter as FnsUserFilter;
            query = ApplyFilter(query, f);

            // This counts the filtered rows before paging and returns the total through count for
            // page calculations.
            count = query.Count();

            // A missing, zero or negative page size becomes 10.
            if (pageSize == null || pageSize.Value <= 0) pageSize = 10;
            // skip is a row offset. It is reset to 0 when the matches fit in one page or no
            // positive offset is given. With count 12, pageSize 10 and skip 10, rows 11 and 12
            // come back. With count 8, the same skip returns all 8.
            if (count <= pageSize || skip == null || skip.Value <= 0) skip = 0;

            // Both paging values are non-null here, so the query is always ordered by id before
            // Skip/Take, which LINQ to Entities requires.
            query = ApplySortOrder(query, f, skip, pageSize);

            var result = query.ToList();
            db.Configuration.AutoDetectChangesEnabled = autoDetectChanges;

            return result;
        }

        /// <summary>
        /// Only the first criterion that is set is applied, checked in the order id_list,
        /// is_default, status_list. For example, id_list {3, 5} with is_default true returns users
        /// 3 and 5 whatever their default flag. Empty lists count as unset. Each branch starts a
        /// fresh query from the whole table rather than from the one passed in. f is dereferenced,
        /// so it must not be null.
        /// </summary>
        private IQueryable<fns_user> ApplyFilter(IQueryable<fns_user> query, FnsUserFilter f)
        {
            if (f.id_list != null && f.id_list.Count() > 0)
            {
                query = this.FilterByIdList(f);
            }
            else if (f.is_default != null)
            {
                query = this.FilterByIsDefault(f);
            }
            else if (f.status_list != null && f.status_list.Count() > 0)
            {
                query = this.FilterByStatusList(f);
            }
            return query;
        }

        private IQueryable<fns_user> FilterByIdList(FnsUserFilter f)
        {
            // Contains on the in-memory list becomes a SQL IN over the ids, and the list is read
            // when the query runs, not when it is built.
            return db.fns_user.Where(s => f.id_list.Contains(s.id));
        }

        private IQueryable<fns_user> FilterByIsDefault(FnsUserFilter f)
        {
            // is_default is unwrapped with Value, which ApplyFilter only reaches when the flag is
            // set.
            return db.fns_user.Where(s => s.is_default == f.is_default.Value);
        }

        private IQueryable<fns_user> FilterByStatusList(FnsUserFilter f)
        {
            // The status column is nullable. A user with no status does not satisfy the IN test,
            // so it never matches.
            return db.fns_user.Where(s => f.status_list.Contains(s.status.Value));
        }

        /// <summary>
        /// Has no sort options: a paged query is taken in id order, and an unpaged one is returned
        /// unchanged.
        /// </summary>
        private IQueryable<fns_user> ApplySortOrder(IQueryable<fns_user> query, FnsUserFilter f, int? skip = null, int? pageSize = null)
        {
            if (skip.HasValue && pageSize.HasValue)
                return query.OrderBy(p => p.id).Skip(skip.Value).Take(pageSize.Value);
            return query;
        }

        public IEnumerable<fns_user> Find(IFilter filter)
        {
            db.Configuration.AutoDetectChangesEnabled = false;

            var query = db.fns_user as IQueryable<fns_user>;

            var f = filter as FnsUserFilter;
            query = ApplyFilter(query, f);

            // No paging values are passed, so the result is neither ordered nor limited.
            query = ApplySortOrder(query, f);

            var result = query.ToList();

            return result;
        }

        public void Update(IFilter filter, IUpdateObject uo)
        {
            throw new NotImplementedException();
        }

        public void Delete(IFilter filter)
        {
            throw new NotImplementedException();
        }
    }
}
