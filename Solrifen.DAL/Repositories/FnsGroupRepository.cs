/*
 * Repository over fns_group on a caller-supplied SolrifenContext. Single-row methods stage adds,
 * updates and removals for the caller to save. The filter-based Count and Find pass a query
 * through ApplyFilter and then ApplySortOrder before running it. FnsGroupFilter has no criteria,
 * so every filtered read covers the whole table. The paged Find counts the matches first,
 * normalises the offset and page size, then returns one page ordered by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
    public class FnsGroupRepository : IRepository<fns_group>
    {
        /// <summary>
        /// The context is shared with the caller and with any other repository built on it, and
        /// nothing here saves it.
        /// </summary>
        SolrifenContext db;

        public FnsGroupRepository(SolrifenContext context)
        {
            db = context;
        }

        public IEnumerable<fns_group> GetAll()
        {
            return db.fns_group;
        }

        public fns_group Get(int id)
        {
            return db.fns_group.Find(id);
        }

        public void Create(fns_group v)
        {
            db.fns_group.Add(v);
        }

        public void Update(fns_group v)
        {
            db.Entry(v).State = System.Data.Entity.EntityState.Modified;
        }

        /// <summary>
        /// The predicate is translated into a database query, and the matches are materialised at
        /// once with ToList.
        /// </summary>
        public IEnumerable<fns_group> Find(System.Linq.Expressions.Expression<Func<fns_group, Boolean>> predicate)
        {
            return db.fns_group.Where(predicate).ToList();
        }

        public void Delete(int id)
        {
            // The lookup checks tracked entities before the database. An unknown id returns null
            // and nothing is removed.
            fns_group f = db.fns_group.Find(id);
            if (f != null)
            {
                db.fns_group.Remove(f);
            }
        }

        public void AddRange(IEnumerable<object> lst)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Counts the groups matching the filter; a filter that is not an FnsGroupFilter counts
        /// every group.
        /// </summary>
        public long Count(IFilter filter)
        {
            var f = filter as FnsGroupFilter;
            // Both branches run a COUNT in the database, and because ApplyFilter adds no condition
            // they currently give the same number.
            return f == null ? db.fns_group.Count() : ApplyFilter(db.fns_group, f).Count();
        }

        public IEnumerable<fns_group> Find(IFilter filter, out long count, int? skip = null, int? pageSize = null)
        {
            // Turns off change detection on the shared context while querying and restores the
            // previous setting afterwards.
            var autoDetectChanges = db.Configuration.AutoDetectChangesEnabled;
            db.Configuration.AutoDetectChangesEnabled = false;
            var query = db.fns_group as IQueryable<fns_group>;

            var f = filter as FnsGroupFilter;
            query = ApplyFilter(query, f);

            // This is the total before paging and is handed back through count, so a caller can
            // work out the number of pages.
            count = query.Count();

            // A missing or non-positive page size falls back to 10 rows.
            if (pageSize == null || pageSize.Value <= 0) pageSize = 10;
            // skip is a row offset, not a page number. It resets to 0 when all matches fit on one
            // page or the offset is missing or non-positive. With count 7, pageSize 10 and skip
            // 20, the call returns all 7 rows. With count 25, the same skip returns rows 21 to 25.
            // With skip 40, it returns none.
            if (count <= pageSize || skip == null || skip.Value <= 0) skip = 0;

            // Both paging values are set by now, so the id-ordered Skip/Take branch always runs.
            // The ordering is needed because LINQ to Entities rejects Skip on an unordered query.
            query = ApplySortOrder(query, f, skip, pageSize);

            var result = query.ToList();
            db.Configuration.AutoDetectChangesEnabled = autoDetectChanges;

            return result;
        }

        /// <summary>
        /// FnsGroupFilter has no criteria, so the query passes through unchanged and a null filter
        /// is accepted.
        /// </summary>
        private IQueryable<fns_group> ApplyFilter(IQueryable<fns_group> query, FnsGroupFilter f)
        {
            return query;
        }

        /// <summary>
        /// Has no sort options: a paged query is taken in id order, and an unpaged one is returned
        /// unchanged.
        /// </summary>
        private IQueryable<fns_group> ApplySortOrder(IQueryable<fns_group> query, FnsGroupFilter f, int? skip = null, int? pageSize = null)
        {
            if (skip.HasValue && pageSize.HasValue)
                return query.OrderBy(p => p.id).Skip(skip.Value).Take(pageSize.Value);
            return query;
        }

        public IEnumerable<fns_group> Find(IFilter filter)
        {
            db.Configuration.AutoDetectChangesEnabled = false;

            var query = db.fns_group as IQueryable<fns_group>;

            var f = filter as FnsGroupFilter;
            query = ApplyFilter(query, f);

            // No paging arguments are passed, so no order or limit is applied and rows come back
            // in whatever order the database returns.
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
