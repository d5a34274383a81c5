/*
 * Stages inserts, updates and deletes of write-off documents on a shared SolrifenContext and
 * builds LINQ-to-Entities queries over them. Reads pass through ApplyFilter, which picks one
 * filter helper by a fixed priority, and then through ApplySortOrder, which picks one sort helper
 * and appends Skip and Take when it is given both a skip and a page size. The paged Find counts
 * the filtered rows before paging and normalizes its paging arguments, so its sort step always
 * pages. Both Find overloads switch off change detection on the shared context while they build
 * and run the query.
 */
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Solrifen.DAL.Repositories
{
    /// <summary>
    /// Repository for write-off documents over the shared SolrifenContext; methods only stage changes in
    /// the context, so nothing reaches the database until the caller saves the context.
    /// </summary>
    public class WarehouseWithdrawalRepository : IRepository<warehouse_withdrawal>
    {
        /// <summary>
        /// Context supplied by the caller; every method either stages work on it or queries it, and
        /// nothing here saves or disposes it.
        /// </summary>
        private SolrifenContext db;

        public WarehouseWithdrawalRepository(SolrifenContext context)
        {
            db = context;
        }

        public void AddRange(IEnumerable<object> lst)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Counts the write-off rows matching the filter; a filter that is not a
        /// WarehouseWithdrawalFilter counts every row in the table.
        /// </summary>
        public long Count(IFilter filter = null)
        {
            var f = filter as WarehouseWithdrawalFilter;
            // A WarehouseWithdrawalFilter goes through the same ApplyFilter as Find, so the result
            // matches the number of rows the unpaged Find returns, and the count runs in the
            // database without loading any rows.
            return f == null ? db.warehouse_withdrawal.Count() : ApplyFilter(db.warehouse_withdrawal, f).Count();
        }

        public void Create(warehouse_withdrawal item)
        {
            db.warehouse_withdrawal.Add(item);
        }

        public void Delete(IFilter filter)
        {
            throw new NotImplementedException();
        }

        public void Delete(int id)
        {
            // Find checks entities the context already tracks before it queries the database; an
            // id with no row is ignored, so deleting the same id twice does nothing.
            warehouse_withdrawal warehouse_withdrawal = db.warehouse_withdrawal.Find(id);
            if (warehouse_withdrawal != null)
                db.warehouse_withdrawal.Remove(warehouse_withdrawal);
        }

        public IEnumerable<warehouse_withdrawal> Find(IFilter filter)
        {
            // Turns off change detection on the shared context for this query only; the previous
            // setting is restored before returning.
            var autoDetect = db.Configuration.AutoDetectChangesEnabled;
            db.Configuration.AutoDetectChangesEnabled = false;
            
            // Typed as IQueryable so the filter and sort helpers can replace it with further query
            // expressions; nothing runs until ToList.
            var query = db.warehouse_withdrawal as IQueryable<warehouse_withdrawal>;
            // ApplyFilter and ApplySortOrder read f's members directly, so this overload needs a
            // WarehouseWithdrawalFilter.
            var f = filter as WarehouseWithdrawalFilter;

            query = ApplyFilter(query, f);
            query = ApplySortOrder(query, f);

            var result = query.ToList();
            db.Configuration.AutoDetectChangesEnabled = autoDetect;
            return result;
        }

        public IEnumerable<warehouse_withdrawal> Find(IFilter filter, out long count, int? skip = default(int?), int? pageSize = default(int?))
        {
            var autoDetect = db.Configuration.AutoDetectChangesEnabled;
            db.Configuration.AutoDetectChangesEnabled = false;

            var query = db.warehouse_withdrawal as IQueryable<warehouse_withdrawal>;
            var f = filter as WarehouseWithdrawalFilter;

            query = ApplyFilter(query, f);

            // Выполняем поиск всех записей которые удовлетворяют нашему фильтру
            count = query.Count();
            // A missing or non-positive page size falls back to 10 rows.
            if (pageSize == null || pageSize.Value <= 0)
            {
                pageSize = 10;
            }
            // skip is a row offset, not a page number, and it resets to 0 when every match fits on
            // one page or no positive skip was given. With count 8, pageSize 10 and skip 20, all 8
            // rows come back; with count 25, pageSize 10 and skip 20, rows 21 to 25 come back, and
            // skip 30 returns none. After these checks both values are set, so ApplySortOrder
            // always pages here.
            if (count <= pageSize || skip == null || skip.Value <= 0)
            {
                skip = 0;
            }

            // Paging is applied inside a sort branch; with no sort flag set, the page is taken
            // in id order.
            query = ApplySortOrder(query, f, skip, pageSize);
            var result = query.ToList();
            db.Configuration.AutoDetectChangesEnabled = autoDetect;
            return result;
        }

        public warehouse_withdrawal Get(int id)
        {
            // Returns null when no row has this id; an entity the context already tracks is
            // returned without a database query.
            return db.warehouse_withdrawal.Find(id);
        }

        public IEnumerable<warehouse_withdrawal> GetAll()
        {
            // Returns the DbSet itself, typed as IEnumerable, so each enumeration queries the
            // whole table and any LINQ the caller adds runs in memory after every row is loaded.
            return db.warehouse_withdrawal;
        }

        public void Update(warehouse_withdrawal item)
        {
            // Setting Modified attaches a detached entity and marks all of its properties as
            // changed, so saving writes every column, not only the edited ones.
            db.Entry(item).State = EntityState.Modified;
        }

        public void Update(IFilter filter, IUpdateObject uo)
        {
            throw new NotImplementedException();
        }

        #region private helpers      

        /// <summary>
        /// Only the first set criterion, in the order date, doc_number, status, batch_id, chooses a
        /// helper, and that helper starts from the full table rather than from query. The date and
        /// doc_number helpers also fold in the lower-priority fields they handle, but batch_id
        /// counts only when none of the others is set. With nothing set, the incoming query comes
        /// back unchanged.
        /// </summary>
        private IQueryable<warehouse_withdrawal> ApplyFilter(IQueryable<warehouse_withdrawal> query, WarehouseWithdrawalFilter f)
        {
            if (!string.IsNullOrEmpty(f.date))
            {
                query = FilterByDate(f);
            }
            else if (!string.IsNullOrEmpty(f.doc_number))
            {
                query = FilterByDocNumber(f);
            }
            else if (f.status.HasValue)
            {
                query = FilterByStatus(f);
            }
            else if (f.batch_id.HasValue)
            {
                query = FilterByBatchId(f);
            }

            return query;
        }

        private IQueryable<warehouse_withdrawal> FilterByStatus(WarehouseWithdrawalFilter f)
        {
            // Matches on the status of the related warehouse record, not on a column of the
            // write-off row itself.
            return db.warehouse_withdrawal.Where(s => s.warehouse.status == f.status);
        }

        private IQueryable<warehouse_withdrawal> FilterByBatchId(WarehouseWithdrawalFilter f)
        {
            // ToList runs a first query that loads the matching withdrawal ids into memory; the
            // second query sends them as an IN list, so a batch with no items yields no rows and
            // repeated ids change nothing.
            List<int?> ids = db.warehouse_withdrawal2item.Where(s => s.batch_id == f.batch_id.Value).Select(s => s.withdrawal_id).ToList();

            return db.warehouse_withdrawal.Where(s => ids.Contains(s.id));
        }

        private IQueryable<warehouse_withdrawal> FilterByDocNumber(WarehouseWithdrawalFilter f)
        {
            IQueryable<warehouse_withdrawal> q;
            if (f.status.HasValue)
            {
                // Contains on doc_number is a substring match, so a filter value of 12 also
                // matches 112 and 1203.
                q = db.warehouse_withdrawal.Where(s => s.warehouse.status == f.status && s.doc_number.Contains(f.doc_number));
            }
            else
            {
                q = db.warehouse_withdrawal.Where(s => s.doc_number.Contains(f.doc_number));
            }

            return q;
        }

        private IQueryable<warehouse_withdrawal> FilterByDate(WarehouseWithdrawalFilter f)
        {
            var date = DateTime.MinValue;
            // For a string that is not in yyyy-MM-dd form, TryParseExact sets date to
            // DateTime.MinValue, so the query then looks for the first day of year 1 instead of
            // failing.
            DateTime.TryParseExact(f.date, "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.None, out date);

            IQueryable<warehouse_withdrawal> q;
            if (f.status.HasValue)
            {
                if (!string.IsNullOrEmpty(f.doc_number))
                {
                    // Comparing year, month and day separately ignores the time of day stored on
                    // the warehouse date.
                    q = db.warehouse_withdrawal.Where(s =>
                        s.warehouse.date.Year == date.Year &&
                        s.warehouse.date.Month == date.Month &&
                        s.warehouse.date.Day == date.Day &&
                        s.warehouse.status == f.status &&
                        s.doc_number.Contains(f.doc_number))
                    ;
                }
                else
                {
                    q = db.warehouse_withdrawal.Where(s =>
                        s.warehouse.date.Year == date.Year &&
                        s.warehouse.date.Month == date.Month &&
                        s.warehouse.date.Day == date.Day &&
                        s.warehouse.status == f.status)
                    ;
                }
            }
            else
            {
                q = db.warehouse_withdrawal.Where(s =>
                    s.warehouse.date.Year == date.Year &&
                    s.warehouse.date.Month == date.Month &&
                    s.warehouse.date.Day == date.Day)
                ;
            }

            return q;
        }

        /// <summary>
        /// Only the first set sort flag applies; with none set, a paged query is sorted by id and
        /// an unpaged one is returned unsorted.
        /// </summary>
        private IQueryable<warehouse_withdrawal> ApplySortOrder(IQueryable<warehouse_withdrawal> query, WarehouseWithdrawalFilter f, int? skip = default(int?), int? pageSize = default(int?))
        {
            IQueryable<warehouse_withdrawal> q = query;

            // The priority order is date, id, status, doc_number; a lower flag is ignored whenever
            // a higher one is set.
            if (f.sort_by_date)
            {
                q = SortByDate(query, f, skip, pageSize);
            }
            else if (f.sort_by_id)
            {
                q = SortById(query, f, skip, pageSize);
            }
            else if (f.sort_by_status)
            {
                q = SortByStatus(query, f, skip, pageSize);
            }
            else if (f.sort_by_doc_number)
            {
                q = SortByDocNumber(query, f, skip, pageSize);
            }
            else if (skip.HasValue && pageSize.HasValue)
            {
                // The direction still applies here, so with any direction other than asc the
                // fallback page lists the highest ids first.
                q = SortById(query, f, skip, pageSize);
            }

            return q;
        }

        private static IQueryable<warehouse_withdrawal> SortByDocNumber(IQueryable<warehouse_withdrawal> query, WarehouseWithdrawalFilter f, int? skip, int? pageSize)
        {
            IQueryable<warehouse_withdrawal> q;
            // Direction is an exact, case-sensitive match on asc; any other value, null included,
            // sorts descending. The other sort helpers follow the same rule.
            if (f.direction == "asc")
            {
                if (skip.HasValue && pageSize.HasValue)
                {
                    // OrderBy has to come before Skip, because Entity Framework rejects Skip on an
                    // unordered query; the lambda overloads of Skip and Take from
                    // System.Data.Entity send both values as query parameters rather than literal
                    // constants.
                    q = query.OrderBy(p => p.doc_number)
                        .Skip(() => skip.Value)
                        .Take(() => pageSize.Value)
                    ;
                }
                else
                {
                    q = query.OrderBy(p => p.doc_number);
                }
            }
            else
            {
                if (skip.HasValue && pageSize.HasValue)
                {
                    q = query.OrderByDescending(p => p.doc_number)
                    .Skip(() => skip.Value)
                    .Take(() => pageSize.Value)
                    ;
                }
                else
                {
                    q = query.OrderByDescending(p => p.doc_number);
                }
            }

            return q;
        }

        private static IQueryable<warehouse_withdrawal> SortByStatus(IQueryable<warehouse_withdrawal> query, WarehouseWithdrawalFilter f, int? skip, int? pageSize)
        {
            IQueryable<warehouse_withdrawal> q;
            if (f.direction == "asc")
            {
                if (skip.HasValue && pageSize.HasValue)
                {
                    // Orders by the status of the related warehouse record, the same field that
                    // FilterByStatus matches on.
                    q = query.OrderBy(p => p.warehouse.status)
                        .Skip(() => skip.Value)
                        .Take(() => pageSize.Value)
                    ;
                }
                else
                {
                    q = query.OrderBy(p => p.warehouse.status);
                }
            }
            else
            {
                if (skip.HasValue && pageSize.HasValue)
                {
                    q = query.OrderByDescending(p => p.warehouse.status)
                    .Skip(() => skip.Value)
                    .Take(() => pageSize.Value)
                    ;
                }
                else
                {
                    q = query.OrderByDescending(p => p.warehouse.status);
                }
            }

            return q;
        }

        private static IQueryable<warehouse_withdrawal> SortById(IQueryable<warehouse_withdrawal> query, WarehouseWithdrawalFilter f, int? skip, int? pageSize)
        {
            IQueryable<warehouse_withdrawal> q;
            if (f.direction == "asc")
            {
                if (skip.HasValue && pageSize.HasValue)
                {
                    q = query.OrderBy(p => p.id)
                        .Skip(() => skip.Value)
                        .Take(() => pageSize.Value)
                    ;
                }
                else
                {
                    q = query.OrderBy(p => p.id);
                }
            }
            else
            {
                if (skip.HasValue && pageSize.HasValue)
                {
                    q = query.OrderByDescending(p => p.id)
                    .Skip(() => skip.Value)
                    .Take(() => pageSize.Value)
                    ;
                }
                else
                {
                    q = query.OrderByDescending(p => p.id);
                }
            }

            return q;
        }

        private static IQueryable<warehouse_withdrawal> SortByDate(IQueryable<warehouse_withdrawal> query, WarehouseWithdrawalFilter f, int? skip, int? pageSize)
        {
            IQueryable<warehouse_withdrawal> q;
            if (f.direction == "asc")
            {
                if (skip.HasValue && pageSize.HasValue)
                {
                    // Orders by the full warehouse date including the time, unlike FilterByDate,
                    // which compares only the calendar day.
                    q = query.OrderBy(p => p.warehouse.date)
                        .Skip(() => skip.Value)
                        .Take(() => pageSize.Value)
                    ;
                }
                else
                {
                    q = query.OrderBy(p => p.warehouse.date);
                }
            }
            else
            {
                if (skip.HasValue && pageSize.HasValue)
                {
                    q = query.OrderByDescending(p => p.warehouse.date)
                    .Skip(() => skip.Value)
                    .Take(() => pageSize.Value)
                    ;
                }
                else
                {
                    q = query.OrderByDescending(p => p.warehouse.date);
                }
            }

            return q;
        }

        #endregion

    }
}
