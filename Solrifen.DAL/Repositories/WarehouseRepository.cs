/*
 * Gives Entity Framework access to warehouse rows through one shared context: plain create, read,
 * update and delete calls that only stage changes on the context, plus filtered, sorted and paged
 * reads. Find narrows the table with ApplyFilter, takes the total from that filtered query, and
 * then hands it to ApplySortOrder, which picks one sort helper that also applies Skip and Take.
 * Both Find methods switch off automatic change detection while they read and put the previous
 * setting back afterwards. Count falls back to the whole table when the filter is not a
 * WarehouseFilter, but both Find methods read the filter's fields directly, so they need one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using Solrifen.DAL.Entities;
using System.Data.Entity;
using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
    public class WarehouseRepository : IRepository<warehouse>
    {
        /// <summary>
        /// Shared context. The repository never saves, so Create, Update and Delete take effect
        /// only when the owner of this context calls SaveChanges.
        /// </summary>
        SolrifenContext db;
        public WarehouseRepository(SolrifenContext context) { db = context; }
        /// <summary>
        /// Returns the DbSet itself, typed as IEnumerable, so each enumeration loads the whole
        /// table and any LINQ applied to the result filters in memory.
        /// </summary>
        public IEnumerable<warehouse> GetAll() { return db.warehouse; }
        /// <summary>
        /// DbSet.Find checks entities the context already tracks before it queries, and yields null
        /// when no row has that key.
        /// </summary>
        public warehouse Get(int id) { return db.warehouse.Find(id); }
        public void Create(warehouse v) { db.warehouse.Add(v); }
        /// <summary>
        /// Setting the state attaches a detached entity and marks every property as changed, so all
        /// columns are written on save.
        /// </summary>
        public void Update(warehouse v) { db.Entry(v).State = EntityState.Modified; }
        /// <summary>
        /// The predicate is translated to SQL and the result is loaded at once, unlike GetAll.
        /// </summary>
        public IEnumerable<warehouse> Find(Expression<Func<warehouse, bool>> predicate) { return db.warehouse.Where(predicate).ToList(); }
        public void Delete(int id)
        {
            // An unknown id is ignored rather than reported.
            warehouse sup = db.warehouse.Find(id);
            if (sup != null) db.warehouse.Remove(sup);
        }

        public void AddRange(IEnumerable<object> lst)
        {
            throw new NotImplementedException();
        }

        public long Count(IFilter filter)
        {
            var f = filter as WarehouseFilter;
            // With a WarehouseFilter this applies the same criteria as Find, so it gives the same
            // number Find returns through its out parameter.
            return f == null ? db.warehouse.Count() : ApplyFilter(db.warehouse, f).Count();
        }

        public IEnumerable<warehouse> Find(IFilter filter, out long count, int? skip = null, int? pageSize = null)
        {
            // This is switched off during the call and restored on the shared context before it returns.
            bool autoDetectChanges = db.Configuration.AutoDetectChangesEnabled;
            db.Configuration.AutoDetectChangesEnabled = false;
            IQueryable<warehouse> query = db.warehouse;
            WarehouseFilter f = filter as WarehouseFilter;

            query = ApplyFilter(query, f);

            // The total is taken after filtering but before sorting and paging, so it counts every
            // matching row, not just the page.
            count = query.Count();
            // A missing, zero or negative page size becomes 10.
            if (!pageSize.HasValue || pageSize.Value <= 0) pageSize = 10;
            // skip is a row offset, not a page number. Example: with 25 matches, pageSize 10 and
            // skip 20, skip stays 20 and rows 21 to 25 come back; with 8 matches the same skip
            // resets to 0 and all 8 come back.
            if (count <= pageSize.Value || !skip.HasValue || skip.Value <= 0) skip = 0;

            // Paging happens only inside the sort helpers, so with no sort flag set, the page is
            // taken in id order.
            query = ApplySortOrder(query, f, skip, pageSize);

            // ToList runs the query while change detection is still off.
            List<warehouse> result = query.ToList();
            db.Configuration.AutoDetectChangesEnabled = autoDetectChanges;
            return result;
        }

        private IQueryable<warehouse> ApplyFilter(IQueryable<warehouse> query, WarehouseFilter f)
        {
            // Only one branch runs, in the order date, status, type. Each helper starts again from
            // the full table instead of from the query passed in, so the helpers themselves
            // combine the other criteria.
            if (!string.IsNullOrEmpty(f.date)) query = FilterByDate(f);
            else if (f.status != null) query = FilterByStatus(f);
            else if (f.type != null) query = FilterByType(f);

            return query;
        }

        private IQueryable<warehouse> FilterByType(WarehouseFilter f)
        {
            return db.warehouse.Where(s => s.type == f.type);
        }

        private IQueryable<warehouse> FilterByStatus(WarehouseFilter f)
        {
            // status is known to be set here because ApplyFilter checked it; type joins the test
            // only when it is set as well.
            return (f.type == null) ? db.warehouse.Where(s => s.status == f.status.Value) :
                db.warehouse.Where(s => s.status == f.status.Value && s.type == f.type);
        }

        private IQueryable<warehouse> FilterByDate(WarehouseFilter f)
        {
            DateTime date = DateTime.MinValue;
            // TryParseExact sets date to DateTime.MinValue on failure, so a string not in
            // yyyy-MM-dd form makes the filter look for rows on that day.
            DateTime.TryParseExact(
                    f.date,
                    "yyyy-MM-dd",
                    null,
                    DateTimeStyles.None,
                    out date);

            // Status outranks type, so with both set only status joins the date test. Year, month
            // and day are compared separately, so the time of day on the stored date is ignored.
            return (f.status != null) ? db.warehouse.Where(s => s.date.Year == date.Year && s.date.Month == date.Month &&
                                                              s.date.Day == date.Day && s.status == f.status.Value) :
                (f.type != null) ? db.warehouse.Where(s => s.date.Year == date.Year && s.date.Month == date.Month &&
                                                              s.date.Day == date.Day && s.type == f.type) :
                                   db.warehouse.Where(s => s.date.Year == date.Year && s.date.Month == date.Month &&
                                                              s.date.Day == date.Day);
        }

        /// <summary>
        /// The first set flag wins, in the order date, id, status, type. If none is set, a paged
        /// query is sorted by id and an unpaged one is returned unordered.
        /// </summary>
        private IQueryable<warehouse> ApplySortOrder(IQueryable<warehouse> query, WarehouseFilter f, int? skip = null, int? pageSize = null)
        {
            IQueryable<warehouse> _query = query;

            if (f.sort_by_date)
                _query = SortByDate(query, f, skip, pageSize);
            else if (f.sort_by_id)
                _query = SortById(query, f, skip, pageSize);
            else if (f.sort_by_status)
                _query = SortByStatus(query, f, skip, pageSize);
            else if (f.sort_by_type)
                _query = SortByType(query, f, skip, pageSize);
            else if (skip != null && pageSize != null)
                _query = SortById(query, f, skip, pageSize);

            return _query;
        }

        /// <summary>
        /// Each sort helper pages only when both skip and pageSize have values. The paged Find
        /// always supplies both, and Find(IFilter) supplies neither.
        /// </summary>
        private static IQueryable<warehouse> SortByType(IQueryable<warehouse> query, WarehouseFilter f, int? skip, int? pageSize)
        {
            IQueryable<warehouse> _query;
            if (f.direction_asc)
                _query = (skip.HasValue && pageSize.HasValue) ? query.OrderBy(p => p.type).Skip(skip.Value).Take(pageSize.Value) : query.OrderBy(p => p.type);
            else
                _query = (skip.HasValue && pageSize.HasValue) ? query.OrderByDescending(p => p.type).Skip(skip.Value).Take(pageSize.Value) : query.OrderByDescending(p => p.type);
            return _query;
        }

        private static IQueryable<warehouse> SortByStatus(IQueryable<warehouse> query, WarehouseFilter f, int? skip, int? pageSize)
        {
            IQueryable<warehouse> _query;
            if (f.direction_asc)
                _query = (skip.HasValue && pageSize.HasValue) ? query.OrderBy(p => p.status).Skip(skip.Value).Take(pageSize.Value) : query.OrderBy(p => p.status);
            else
                _query = (skip.HasValue && pageSize.HasValue) ? query.OrderByDescending(p => p.status).Skip(skip.Value).Take(pageSize.Value) : query.OrderByDescending(p => p.status);
            return _query;
        }

        /// <summary>
        /// Also the default when the paged Find has no sort flag; direction_asc still picks the
        /// direction then.
        /// </summary>
        private static IQueryable<warehouse> SortById(IQueryable<warehouse> query, WarehouseFilter f, int? skip, int? pageSize)
        {
            IQueryable<warehouse> _query;
            if (f.direction_asc)
                _query = (skip.HasValue && pageSize.HasValue) ? query.OrderBy(p => p.id).Skip(skip.Value).Take(pageSize.Value) : query.OrderBy(p => p.id);
            else
                _query = (skip.HasValue && pageSize.HasValue) ? query.OrderByDescending(p => p.id).Skip(skip.Value).Take(pageSize.Value) : query.OrderByDescending(p => p.id);
            return _query;
        }

        private static IQueryable<warehouse> SortByDate(IQueryable<warehouse> query, WarehouseFilter f, int? skip, int? pageSize)
        {
            IQueryable<warehouse> _query;
            if (f.direction_asc)
                _query = (skip.HasValue && pageSize.HasValue) ? query.OrderBy(p => p.date).Skip(skip.Value).Take(pageSize.Value) : query.OrderBy(p => p.date);
            else
                _query = (skip.HasValue && pageSize.HasValue) ? query.OrderByDescending(p => p.date).Skip(skip.Value).Take(pageSize.Value) : query.OrderByDescending(p => p.date);
            return _query;
        }

        /// <summary>
        /// Same filtering and sorting as the paged Find, but with no count and no paging, so every
        /// matching row is loaded.
        /// </summary>
        public IEnumerable<warehouse> Find(IFilter filter)
        {
            bool autoDetectChanges = db.Configuration.AutoDetectChangesEnabled;
            db.Configuration.AutoDetectChangesEnabled = false;
            IQueryable<warehouse> query = db.warehouse;
            WarehouseFilter f = filter as WarehouseFilter;

            query = ApplyFilter(query, f);

            query = ApplySortOrder(query, f);

            List<warehouse> result = query.ToList();
            db.Configuration.AutoDetectChangesEnabled = autoDetectChanges;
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
