/*
 * Reads and writes warehouse destruction records through a shared Entity Framework context, with
 * optional filtering, sorting and paging driven by a WarehouseDestructionFilter. Create, Update
 * and Delete only stage changes in the context, and nothing here calls SaveChanges. Both Find
 * overloads build one query: ApplyFilter picks a single filter branch, then ApplySortOrder orders
 * the rows and, when paging values are given, applies Skip and Take. The paged overload also
 * reports the total number of filtered rows before paging. Bulk add, bulk delete and filtered
 * update throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
    public class WarehouseDestructionRepository : IRepository<warehouse_destruction>
    {
        /// <summary>
        /// The context is supplied by the caller and shared with whatever else uses it, so staged
        /// changes and the change-detection setting below are visible to that other code.
        /// </summary>
        private readonly SolrifenContext db;

        public WarehouseDestructionRepository(SolrifenContext context)
        {
            db = context;
        }

        /// <summary>
        /// Bulk insert is not offered; only single-item Create works.
        /// </summary>
        public void AddRange(IEnumerable<object> lst)
        {
            throw new NotSupportedException();
        }

        public long Count(IFilter filter = null)
        {
            var f = filter as WarehouseDestructionFilter;
            // A null filter, or one of another IFilter type, counts the whole table.
            return f == null ? db.warehouse_destruction.Count() : ApplyFilter(db.warehouse_destruction, f).Count();
        }

        public void Create(warehouse_destruction item)
        {
            db.warehouse_destruction.Add(item);
        }

        public void Delete(IFilter filter)
        {
            throw new NotSupportedException();
        }

        public void Delete(int id)
        {
            // Find looks in the context's tracked entities before querying the database; an
            // unknown id is ignored without error.
            var i = db.warehouse_destruction.Find(id);
            if (i != null)
            {
                db.warehouse_destruction.Remove(i);
            }
        }

        public IEnumerable<warehouse_destruction> Find(IFilter filter)
        {
            // Turns off automatic change detection on the shared context for this read, and the
            // setting is not restored afterwards.
            db.Configuration.AutoDetectChangesEnabled = false;
            IQueryable<warehouse_destruction> query = db.warehouse_destruction;
            // The cast yields null for any other filter type, and ApplyFilter reads f's members
            // directly, so callers must pass a WarehouseDestructionFilter.
            var f = filter as WarehouseDestructionFilter;

            query = ApplyFilter(query, f);
            query = ApplySortOrder(query, f);

            // ToList runs the query against the database here and returns a materialized list.
            return query.ToList();
        }

        public IEnumerable<warehouse_destruction> Find(IFilter filter, out long count, int? skip = null, int? pageSize = null)
        {
            db.Configuration.AutoDetectChangesEnabled = false;
            IQueryable<warehouse_destruction> query = db.warehouse_destruction;
            var f = filter as WarehouseDestructionFilter;

            query = ApplyFilter(query, f);
            // The total is counted after filtering but before paging, so it reflects every
            // matching row, not the page size.
            count = query.Count();

            // For example, a null or zero pageSize becomes 10. With 25 matches, pageSize 10 and
            // skip 20, rows 21 to 25 are returned; with 8 matches and skip 10, skip is reset to 0
            // and all 8 rows come back.
            if (pageSize == null || pageSize <= 0)
                pageSize = 10;
            if (count <= pageSize || skip == null || skip <= 0)
                skip = 0;

            // Skip and Take are applied only inside the sort helpers. If no sort flag is set, the
            // page is ordered by id.
            query = ApplySortOrder(query, f, skip, pageSize);

            return query.ToList();
        }

        public warehouse_destruction Get(int id)
        {
            warehouse_destruction item = db.warehouse_destruction.Find(id);
            return item;
        }

        public IEnumerable<warehouse_destruction> GetAll()
        {
            // The DbSet itself is returned, so the table is queried each time the result is
            // enumerated.
            return db.warehouse_destruction;
        }

        public void Update(warehouse_destruction item)
        {
            // Marking the entry Modified attaches a detached item and flags every property, so the
            // next save writes all columns.
            db.Entry(item).State = System.Data.Entity.EntityState.Modified;
        }

        public void Update(IFilter filter, IUpdateObject uo)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Only one branch runs, in this priority: date, document number, status, batch id. Each
        /// branch builds its query from the full table instead of from the query passed in. With no
        /// criterion set, the query is returned unchanged.
        /// </summary>
        private IQueryable<warehouse_destruction> ApplyFilter(IQueryable<warehouse_destruction> query, WarehouseDestructionFilter f)
        {
            if (!string.IsNullOrEmpty(f.date))
            {
                query = FilterByDate(f);
            }
            else if (!string.IsNullOrEmpty(f.doc_number))
            {
                query = FilterByDocNumber(f);
            }
            else if (f.status != null)
            {
                query = FilterByStatus(f);
            }
            else if (f.batch_id != null)
            {
                query = FilterByBatchId(f);
            }

            return query;
        }

        private IQueryable<warehouse_destruction> FilterByStatus(WarehouseDestructionFilter f)
        {
            // Status is read from the related warehouse record, not from the destruction row.
            return db.warehouse_destruction.Where(s => s.warehouse.status == f.status);
        }

        private IQueryable<warehouse_destruction> FilterByBatchId(WarehouseDestructionFilter f)
        {
            // Collects the ids of moves linked to the batch into memory first. Contains on that
            // list is then sent to the database as a set-membership test, and destruction ids are
            // matched against those move ids.
            var move_destruction_ids = db.warehouse_move_destruction2item
                .Where(s => s.batch_id == f.batch_id.Value)
                .Select(s => s.move_destruction_id)
                .ToList();
            return db.warehouse_destruction.Where(s => move_destruction_ids.Contains(s.id));
        }

        private IQueryable<warehouse_destruction> FilterByDocNumber(WarehouseDestructionFilter f)
        {
            IQueryable<warehouse_destruction> q;
            if (f.status != null)
            {
                // When a status is also set, both conditions must hold. The document number is
                // matched as a substring, so "12" matches "A-120".
                q = db.warehouse_destruction.Where(s => s.warehouse.status == f.status && s.doc_number.Contains(f.doc_number));
            }
            else
            {
                q = db.warehouse_destruction.Where(s => s.doc_number.Contains(f.doc_number));
            }
            return q;
        }

        private IQueryable<warehouse_destruction> FilterByDate(WarehouseDestructionFilter f)
        {

            DateTime date = DateTime.MinValue;
            // The date must be exactly yyyy-MM-dd, read with the current culture because no
            // provider is given. If parsing fails, date stays DateTime.MinValue, so only records
            // dated 0001-01-01 can match.
            DateTime.TryParseExact(f.date, "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.None, out date);

            IQueryable<warehouse_destruction> q;
            if (f.status != null)
            {
                // Status and document number narrow the date match only in this branch. With a
                // date and a document number but no status, the document number is not used.
                if (!string.IsNullOrEmpty(f.doc_number))
                {
                    // Year, month and day are compared separately so that the time of day on the
                    // warehouse date does not affect the match.
                    q = db.warehouse_destruction.Where(s =>
                    s.warehouse.date.Year == date.Year && s.warehouse.date.Month == date.Month && s.warehouse.date.Day == date.Day
                    && s.warehouse.status == f.status && s.doc_number.Contains(f.doc_number));
                }
                else
                {
                    q = db.warehouse_destruction.Where(s =>
                                    s.warehouse.date.Year == date.Year && s.warehouse.date.Month == date.Month && s.warehouse.date.Day == date.Day
                                    && s.warehouse.status == f.status);
                }
            }
            else
            {
                q = db.warehouse_destruction.Where(s =>
                      s.warehouse.date.Year == date.Year && s.warehouse.date.Month == date.Month && s.warehouse.date.Day == date.Day);
            }

            return q;
        }

        /// <summary>
        /// skip and pageSize arrive both null from the unpaged Find and both set from the paged
        /// one. Each sort helper applies Skip and Take only when both are non-null.
        /// </summary>
        private IQueryable<warehouse_destruction> ApplySortOrder(IQueryable<warehouse_destruction> query,
            WarehouseDestructionFilter f, int? skip = null, int? pageSize = null)
        {
            IQueryable<warehouse_destruction> q = query;

            // Only the first set flag is used, in this priority: date, id, status, document
            // number. If none is set, a paged query is ordered by id and an unpaged query is
            // returned unordered.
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
            else if (skip != null && pageSize != null)
            {
                q = SortById(query, f, skip, pageSize);
            }

            return q;
        }

        private static IQueryable<warehouse_destruction> SortByDocNumber(IQueryable<warehouse_destruction> query,
            WarehouseDestructionFilter f, int? skip, int? pageSize)
        {
            IQueryable<warehouse_destruction> q;
            // Any direction other than the exact lowercase "asc", including null, sorts
            // descending.
            if (f.direction == "asc")
            {
                if (skip != null && pageSize != null)
                {
                    // Ordering comes before Skip and Take so that each page is a stable slice of
                    // the sorted rows.
                    q = query.OrderBy(p => p.doc_number).Skip((int) skip).Take((int) pageSize);
                }
                else
                {
                    q = query.OrderBy(p => p.doc_number);
                }
            }
            else
            {
                if (skip != null && pageSize != null)
                {
                    q = query.OrderByDescending(p => p.doc_number).Skip((int) skip).Take((int) pageSize);
                }
                else
                {
                    q = query.OrderByDescending(p => p.doc_number);
                }
            }
            return q;
        }

        private static IQueryable<warehouse_destruction> SortByStatus(IQueryable<warehouse_destruction> query,
            WarehouseDestructionFilter f, int? skip, int? pageSize)
        {
            IQueryable<warehouse_destruction> q;
            if (f.direction == "asc")
            {
                if (skip != null && pageSize != null)
                {
                    // Sorts by the related warehouse record's status, matching the status filter's
                    // source.
                    q = query.OrderBy(p => p.warehouse.status).Skip((int) skip).Take((int) pageSize);
                }
                else
                {
                    q = query.OrderBy(p => p.warehouse.status);
                }
            }
            else
            {
                if (skip != null && pageSize != null)
                {
                    q = query.OrderByDescending(p => p.warehouse.status).Skip((int) skip).Take((int) pageSize);
                }
                else
                {
                    q = query.OrderByDescending(p => p.warehouse.status);
                }
            }
            return q;
        }

        private static IQueryable<warehouse_destruction> SortById(IQueryable<warehouse_destruction> query,
            WarehouseDestructionFilter f, int? skip, int? pageSize)
        {
            IQueryable<warehouse_destruction> q;
            if (f.direction == "asc")
            {
                if (skip != null && pageSize != null)
                {
                    // Sorting by id is also the fallback for paged queries with no sort flag, so
                    // its direction still follows f.direction and defaults to descending.
                    q = query.OrderBy(p => p.id).Skip((int) skip).Take((int) pageSize);
                }
                else
                {
                    q = query.OrderBy(p => p.id);
                }
            }
            else
            {
                if (skip != null && pageSize != null)
                {
                    q = query.OrderByDescending(p => p.id).Skip((int) skip).Take((int) pageSize);
                }
                else
                {
                    q = query.OrderByDescending(p => p.id);
                }
            }
            return q;
        }

        private static IQueryable<warehouse_destruction> SortByDate(IQueryable<warehouse_destruction> query,
            WarehouseDestructionFilter f, int? skip, int? pageSize)
        {
            IQueryable<warehouse_destruction> q;
            if (f.direction == "asc")
            {
                if (skip != null && pageSize != null)
                {
                    // Sorts by the full warehouse date including time, while the date filter
                    // ignores time.
                    q = query.OrderBy(p => p.warehouse.date).Skip((int) skip).Take((int) pageSize);
                }
                else
                {
                    q = query.OrderBy(p => p.warehouse.date);
                }
            }
            else
            {
                if (skip != null && pageSize != null)
                {
                    q = query.OrderByDescending(p => p.warehouse.date).Skip((int) skip).Take((int) pageSize);
                }
                else
                {
                    q = query.OrderByDescending(p => p.warehouse.date);
                }
            }
            return q;
        }
    }
}
