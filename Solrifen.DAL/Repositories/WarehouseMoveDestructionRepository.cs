/*
 * Reads and stages changes to warehouse_move_destruction rows through a shared SolrifenContext,
 * with filtered, sorted and paged searches. Both Find overloads turn off change detection, pass
 * the WarehouseMoveDestructionFilter first through ApplyFilter, which picks one criteria branch,
 * and then through ApplySortOrder, which picks one sort helper, and materialize the rows with
 * ToList before restoring the setting. The paged overload also counts the filtered rows and
 * normalizes skip and pageSize before sorting. Create, Delete and Update only mark entities in the
 * context; saving is left to the context's owner.
 */
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Solrifen.DAL.Repositories
{
    public class WarehouseMoveDestructionRepository : IRepository<warehouse_move_destruction>
    {
        /// <summary>
        /// Context passed in by the caller; this class tracks changes in it but never saves it.
        /// </summary>
        SolrifenContext db;
        public WarehouseMoveDestructionRepository(SolrifenContext context)
        {
            db = context;
        }
        public void AddRange(IEnumerable<object> lst)
        {
            throw new NotImplementedException();
        }

        public long Count(IFilter filter = null)
        {
            // A filter of another IFilter type, or null, fails the cast and the whole table is
            // counted; a WarehouseMoveDestructionFilter counts only the rows ApplyFilter keeps,
            // with no sorting or paging.
            var f = filter as WarehouseMoveDestructionFilter;
            return f == null ? db.warehouse_move_destruction.Count() : ApplyFilter(db.warehouse_move_destruction, f).Count();
        }

        public void Create(warehouse_move_destruction item)
        {
            db.warehouse_move_destruction.Add(item);
        }

        public void Delete(IFilter filter)
        {
            throw new NotImplementedException();
        }

        public void Delete(int id)
        {
            // Find checks tracked entities first, then the database; a missing id is skipped
            // without error.
            warehouse_move_destruction item = db.warehouse_move_destruction.Find(id);
            if (item != null)
                db.warehouse_move_destruction.Remove(item);
        }

        public IEnumerable<warehouse_move_destruction> Find(IFilter filter)
        {
            // Change detection is switched off on the shared context for the query and switched
            // back to its previous setting afterwards.
            bool autoDetect = db.Configuration.AutoDetectChangesEnabled;
            db.Configuration.AutoDetectChangesEnabled = false;
            IQueryable<warehouse_move_destruction> query = db.warehouse_move_destruction;
            WarehouseMoveDestructionFilter f = filter as WarehouseMoveDestructionFilter;
            query = ApplyFilter(query, f);
            query = ApplySortOrder(query, f);
            // ToList runs the query while detection is still off, so the returned list is fully
            // loaded before the setting is restored.
            List<warehouse_move_destruction> result = query.ToList();
            db.Configuration.AutoDetectChangesEnabled = autoDetect;
            return result;
        }

        public IEnumerable<warehouse_move_destruction> Find(IFilter filter, out long count, int? skip = default(int?), int? pageSize = default(int?))
        {
            bool autoDetect = db.Configuration.AutoDetectChangesEnabled;
            db.Configuration.AutoDetectChangesEnabled = false;
            IQueryable<warehouse_move_destruction> query = db.warehouse_move_destruction;
            WarehouseMoveDestructionFilter f = filter as WarehouseMoveDestructionFilter;
            query = ApplyFilter(query, f);
            // The total is taken after filtering but before paging, so it counts every matching
            // row, not just the returned page.
            count = query.Count();
            // A missing, zero or negative page size falls back to 10 rows.
            if (!pageSize.HasValue || pageSize.Value <= 0)
                pageSize = 10;
            // Skip returns to 0 when all matches fit on one page or skip is missing or not
            // positive: with page size 10 and skip 20, 8 matches give those 8 rows, 25 matches
            // give rows 21 to 25, and 25 matches with skip 30 give an empty page.
            if (count <= pageSize.Value || !skip.HasValue || skip.Value <= 0)
                skip = 0;
            // Paging is applied inside a sort branch; with no sort flag set, the page is taken in
            // id order.
            query = ApplySortOrder(query, f, skip, pageSize);
            List<warehouse_move_destruction> result = query.ToList();
            db.Configuration.AutoDetectChangesEnabled = autoDetect;
            return result;
        }

        public warehouse_move_destruction Get(int id)
        {
            return db.warehouse_move_destruction.Find(id);
        }

        public IEnumerable<warehouse_move_destruction> GetAll()
        {
            // Returns the DbSet unfiltered and unsorted; its query runs on enumeration.
            return db.warehouse_move_destruction;
        }

        public void Update(warehouse_move_destruction item)
        {
            // Marking Modified attaches a detached entity and flags every property, so all columns
            // are written when the context saves.
            db.Entry(item).State = EntityState.Modified;
        }

        public void Update(IFilter filter, IUpdateObject uo)
        {
            throw new NotImplementedException();
        }

        private IQueryable<warehouse_move_destruction> ApplyFilter(IQueryable<warehouse_move_destruction> query, WarehouseMoveDestructionFilter f)
        {
            // Only one branch runs, chosen in order date, doc_number, status, batch_id; a later
            // field still counts where the chosen branch combines it, as FilterByDate and
            // FilterByDocNumber do with status, but batch_id is used only when the other three are
            // empty. Each branch starts a fresh query from the context instead of narrowing the
            // one passed in, which is returned unchanged when no field is set.
            if (!string.IsNullOrEmpty(f.date))
                query = FilterByDate(f);
            else if (!string.IsNullOrEmpty(f.doc_number))
                query = FilterByDocNumber(f);
            else if (f.status.HasValue)
                query = FilterByStatus(f);
            else if (f.batch_id.HasValue)
                query = FilterByBatchId(f);

            return query;
        }

        private IQueryable<warehouse_move_destruction> FilterByStatus(WarehouseMoveDestructionFilter f)
        {
            // Status is read from the related warehouse record, not from the move row itself.
            return db.warehouse_move_destruction.Where(s => s.warehouse.status == f.status);
        }

        private IQueryable<warehouse_move_destruction> FilterByBatchId(WarehouseMoveDestructionFilter f)
        {
            // The matching move_destruction_id values are loaded into memory first; Contains on
            // that list becomes an IN list in the second query, so a batch with no items yields no
            // rows.
            List<int?> questionnaire_ids = db.warehouse_move_destruction2item.Where(s =>s.batch_id == f.batch_id.Value).Select(s => s.move_destruction_id).ToList();
            return db.warehouse_move_destruction.Where(s => questionnaire_ids.Contains(s.id));
        }

        private IQueryable<warehouse_move_destruction> FilterByDocNumber(WarehouseMoveDestructionFilter f)
        {
            IQueryable<warehouse_move_destruction> query;
            // doc_number is matched as a substring, so "12" finds both "12" and "A-120"; when
            // status is set it must also match on the related warehouse.
            if (f.status.HasValue)
                query = db.warehouse_move_destruction.Where(s => s.warehouse.status == f.status && s.doc_number.Contains(f.doc_number));
            else
                query = db.warehouse_move_destruction.Where(s => s.doc_number.Contains(f.doc_number));
            return query;
        }

        private IQueryable<warehouse_move_destruction> FilterByDate(WarehouseMoveDestructionFilter f)
        {
            DateTime date = DateTime.MinValue;
            // Only the exact yyyy-MM-dd form parses; the match then compares year, month and day
            // of the related warehouse date separately, so any time of day on that day matches.
            DateTime.TryParseExact(f.date, "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.None, out date);
            IQueryable<warehouse_move_destruction> query;
            // With status set, the status must also match and a non-empty doc_number adds a
            // substring condition.
            if (f.status.HasValue)
            {
                if (!string.IsNullOrEmpty(f.doc_number))
                    query = db.warehouse_move_destruction.Where(s => s.warehouse.date.Year == date.Year &&
                    s.warehouse.date.Month == date.Month && s.warehouse.date.Day == date.Day && s.warehouse.status == f.status
                    && s.doc_number.Contains(f.doc_number));
                else
                    query = db.warehouse_move_destruction.Where(s => s.warehouse.date.Year == date.Year &&
                    s.warehouse.date.Month == date.Month && s.warehouse.date.Day == date.Day && s.warehouse.status == f.status);
            }
            else
                query = db.warehouse_move_destruction.Where(s => s.warehouse.date.Year == date.Year &&
                s.warehouse.date.Month == date.Month && s.warehouse.date.Day == date.Day);
            return query;
        }

        private IQueryable<warehouse_move_destruction> ApplySortOrder(IQueryable<warehouse_move_destruction> query,
            WarehouseMoveDestructionFilter f, int? skip = default(int?), int? pageSize = default(int?))
        {
            IQueryable<warehouse_move_destruction> q = query;
            // Only the first set sort flag is used, in order date, id, status, document number;
            // with none set a paged query is sorted by id and an unpaged one is left to the
            // database.
            if (f.sort_by_date)
                q = SortByDate(query, f, skip, pageSize);
            else if (f.sort_by_id)
                q = SortById(query, f, skip, pageSize);
            else if (f.sort_by_status)
                q = SortByStatus(query, f, skip, pageSize);
            else if (f.sort_by_doc_number)
                q = SortByDocNumber(query, f, skip,pageSize);
            else if (skip != null && pageSize != null)
                q = SortById(query, f, skip, pageSize);
            return q;
        }

        private static IQueryable<warehouse_move_destruction> SortByDocNumber(IQueryable<warehouse_move_destruction> query, WarehouseMoveDestructionFilter f, int? skip, int? pageSize)
        {
            IQueryable<warehouse_move_destruction> q;
            // Only the exact text "asc" sorts ascending; null, "ASC" or any other value sorts
            // descending. Paging applies only when both skip and pageSize are given, after the
            // ordering, so Skip and Take count rows in sorted order.
            if (f.direction == "asc")
            {
                if (skip.HasValue && pageSize.HasValue)
                    q = query.OrderBy(p => p.doc_number).Skip(skip.Value).Take(pageSize.Value);
                else
                    q = query.OrderBy(p => p.doc_number);
            }
            else
            {
                if (skip.HasValue && pageSize.HasValue)
                    q = query.OrderByDescending(p => p.doc_number).Skip(skip.Value).Take(pageSize.Value);
                else
                    q = query.OrderByDescending(p => p.doc_number);
            }

            return q;
        }

        private static IQueryable<warehouse_move_destruction> SortByStatus(IQueryable<warehouse_move_destruction> query, WarehouseMoveDestructionFilter f, int? skip, int? pageSize)
        {
            IQueryable<warehouse_move_destruction> q;
            if (f.direction == "asc")
            {
                if (skip.HasValue && pageSize.HasValue)
                    q = query.OrderBy(p => p.warehouse.status).Skip(skip.Value).Take(pageSize.Value);
                else
                    q = query.OrderBy(p => p.warehouse.status);
            }
            else
            {
                if (skip.HasValue && pageSize.HasValue)
                    q = query.OrderByDescending(p => p.warehouse.status).Skip(skip.Value).Take(pageSize.Value);
                else
                    q = query.OrderByDescending(p => p.warehouse.status);
            }

            return q;
        }

        private static IQueryable<warehouse_move_destruction> SortById(IQueryable<warehouse_move_destruction> query, WarehouseMoveDestructionFilter f, int? skip, int? pageSize)
        {
            IQueryable<warehouse_move_destruction> q;
            // Direction follows the same rule as the other sort helpers, so with direction left
            // null the paged fallback lists the highest ids first.
            if (f.direction == "asc")
            {
                if (skip.HasValue && pageSize.HasValue)
                    q = query.OrderBy(p => p.id).Skip(skip.Value).Take(pageSize.Value);
                else
                    q = query.OrderBy(p => p.id);
            }
            else
            {
                if (skip.HasValue && pageSize.HasValue)
                    q = query.OrderByDescending(p => p.id).Skip(skip.Value).Take(pageSize.Value);
                else
                    q = query.OrderByDescending(p => p.id);
            }

            return q;
        }

        private static IQueryable<warehouse_move_destruction> SortByDate(IQueryable<warehouse_move_destruction> query, WarehouseMoveDestructionFilter f, int? skip, int? pageSize)
        {
            IQueryable<warehouse_move_destruction> q;
            // Sorts by the full warehouse date value including its time, while FilterByDate
            // compares only the day.
            if (f.direction == "asc")
            {
                if (skip.HasValue && pageSize.HasValue)
                    q = query.OrderBy(p => p.warehouse.date).Skip(skip.Value).Take(pageSize.Value);
                else
                    q = query.OrderBy(p => p.warehouse.date);
            }
            else
            {
                if (skip.HasValue && pageSize.HasValue)
                    q = query.OrderByDescending(p => p.warehouse.date).Skip(skip.Value).Take(pageSize.Value);
                else
                    q = query.OrderByDescending(p => p.warehouse.date);
            }

            return q;
        }
    }
}
