using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
    /// <summary>
    /// Common part of the repositories over one set of the shared context: writes are staged until
    /// the context saves; a subclass gives the filter and the sort order.
    /// </summary>
    public abstract class RepositoryBase<T> : IRepository<T> where T : class
    {
        protected SolrifenContext db;
        private DbSet<T> set;

        protected RepositoryBase(SolrifenContext context, DbSet<T> set)
        {
            db = context;
            this.set = set;
        }

        public IEnumerable<T> GetAll() { return set; }
        public T Get(int id) { return set.Find(id); }
        public void Create(T item) { set.Add(item); }
        public void Update(T item) { db.Entry(item).State = EntityState.Modified; }
        public void AddRange(IEnumerable<object> lst) { set.AddRange(lst.Cast<T>()); }
        public void Delete(IFilter filter) { set.RemoveRange(Find(filter)); }

        public void Delete(int id)
        {
            T item = set.Find(id);
            // An unknown id is ignored.
            if (item != null) set.Remove(item);
        }

        /// <summary>
        /// Only the repositories of the serial-numbered packages have update objects.
        /// </summary>
        public void Update(IFilter filter, IUpdateObject uo)
        {
            throw new NotSupportedException();
        }

        public long Count(IFilter filter = null)
        {
            return filter == null ? set.Count() : ApplyFilter(set, filter).Count();
        }

        public IEnumerable<T> Find(IFilter filter)
        {
            db.Configuration.AutoDetectChangesEnabled = false;
            return ApplySortOrder(ApplyFilter(set, filter), filter).ToList();
        }

        /// <summary>
        /// Same paging rules as the other repositories: the page size defaults to 10, and skip is
        /// reset to 0 when all matches fit on one page.
        /// </summary>
        public IEnumerable<T> Find(IFilter filter, out long count, int? skip = null, int? pageSize = null)
        {
            db.Configuration.AutoDetectChangesEnabled = false;
            IQueryable<T> query = ApplyFilter(set, filter);

            count = query.Count();
            if (!pageSize.HasValue || pageSize.Value <= 0) pageSize = 10;
            if (count <= pageSize.Value || !skip.HasValue || skip.Value <= 0) skip = 0;

            return ApplySortOrder(query, filter).Skip(skip.Value).Take(pageSize.Value).ToList();
        }

        protected abstract IQueryable<T> ApplyFilter(IQueryable<T> query, IFilter filter);

        protected abstract IOrderedQueryable<T> ApplySortOrder(IQueryable<T> query, IFilter filter);

        protected static IOrderedQueryable<T> Sort<TKey>(IQueryable<T> query, Expression<Func<T, TKey>> key, bool asc)
        {
            return asc ? query.OrderBy(key) : query.OrderByDescending(key);
        }

        /// <summary>
        /// The start of a yyyy-MM-dd day and, in next, of the day after; a date in another format
        /// gives day 1 of year 1, as in the other repositories.
        /// </summary>
        protected static DateTime Day(string date, out DateTime next)
        {
            DateTime.TryParseExact(date, "yyyy-MM-dd", null, DateTimeStyles.None, out DateTime day);
            next = day.AddDays(1);
            return day;
        }
    }
}
