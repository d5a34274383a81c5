/*
 * Queries warehouse shipments with one optional filter, an optional sort and paging, and stages
 * inserts, updates and deletes on the context. Find and Count pass a WarehouseShipmentFilter
 * through ApplyFilter, which picks one FilterBy method by a fixed priority. Find then passes the
 * result through ApplySortOrder, which picks one SortBy method and cuts the page when given skip
 * and pageSize. Date and status are read from the related warehouse row, and changes are written
 * only when SaveChanges is called on the context.
 */
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System;

namespace Solrifen.DAL.Repositories
{
    /// <summary>
    /// Criteria and sort flags for shipment queries. direction is compared with the exact string
    /// asc, so any other value, null included, sorts descending.
    /// </summary>
    public class WarehouseShipmentFilter : IFilter
    {
        public WarehouseShipmentFilter()
        {
            sort_by_date = false;
            sort_by_id = false;
            sort_by_doc_number = false;
            sort_by_status = false;
        }
        public int? status { get; set; }
        public string date { get; set; }
        public string doc_number { get; set; }
        public int? batch_id { get; set; }
        public bool sort_by_date { get; set; }
        public bool sort_by_id { get; set; }
        public bool sort_by_doc_number { get; set; }
        public bool sort_by_status { get; set; }
        public string direction { get; set; }
    }

    public class WarehouseShipmentRepository : IRepository<warehouse_shipment>
    {
        private SolrifenContext db = null;
        public WarehouseShipmentRepository(SolrifenContext context)
        {
            db = context;
        }

        public void AddRange(IEnumerable<object> lst)
        {
            throw new NotImplementedException();
        }

        public long Count(IFilter filter = null)
        {
            var f = filter as WarehouseShipmentFilter;
            // Any filter that is not a WarehouseShipmentFilter, null included, counts the whole
            // table.
            return f == null ? db.warehouse_shipment.Count() : ApplyFilter(db.warehouse_shipment, f).Count();
        }

        public void Create(warehouse_shipment item)
        {
            db.warehouse_shipment.Add(item);
        }

        public void Delete(IFilter filter)
        {
            throw new NotImplementedException();
        }

        public void Delete(int id)
        {
            warehouse_shipment ep = db.warehouse_shipment.Find(id);
            if (ep != null)
            {
                db.warehouse_shipment.Remove(ep);
            }
        }

        public IEnumerable<warehouse_shipment> Find(IFilter filter)
        {
            // Turns off change detection on this context for the read; it is not switched back on
            // here, so it stays off for later work on the same context.
            db.Configuration.AutoDetectChangesEnabled = false;

            IQueryable<warehouse_shipment> query = db.warehouse_shipment;
            var f = filter as WarehouseShipmentFilter;

            // ApplyFilter and ApplySortOrder read f without a null check, so the filter passed in
            // must be a WarehouseShipmentFilter.
            query = ApplyFilter(query, f);
            query = ApplySortOrder(query, f);
            return query.ToList();
        }

        public IEnumerable<warehouse_shipment> Find(IFilter filter, out long count, int? skip = null, int? pageSize = null)
        {
            db.Configuration.AutoDetectChangesEnabled = false;

            IQueryable<warehouse_shipment> query = db.warehouse_shipment;
            var f = filter as WarehouseShipmentFilter;

            query = ApplyFilter(query, f);

            // вычисляем общее количество елементов
            count = query.Count();

            // пагинация данных
            if (pageSize == null || pageSize <= 0) pageSize = 10;

            // Paging is dropped when everything fits on one page. Example: count 8, pageSize 10,
            // skip 10 gives skip 0 and all 8 rows; count 25, pageSize 10, skip 20 keeps skip 20
            // and returns the last 5.
            if (count <= pageSize.Value || skip == null || skip <= 0) skip = 0;

            // skip and pageSize are both non-null here, so ApplySortOrder always pages, falling
            // back to id order when no sort flag is set.
            query = ApplySortOrder(query, f, skip, pageSize);
            return query.ToList();
        }

        public warehouse_shipment Get(int id)
        {
            return db.warehouse_shipment.Find(id);
        }

        public IEnumerable<warehouse_shipment> GetAll()
        {
            return db.warehouse_shipment;
        }

        public void Update(warehouse_shipment item)
        {
            db.Entry(item).State = EntityState.Modified;
        }

        public void Update(IFilter filter, IUpdateObject uo)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The first set field in the order date, doc_number, status, batch_id picks the query.
        /// FilterByDate also adds status, plus doc_number when status is set, and FilterByDocNumber
        /// also adds status, while batch_id is never combined. Each FilterBy method starts again
        /// from db.warehouse_shipment, so the incoming query is kept only when no field is set.
        /// </summary>
        private IQueryable<warehouse_shipment> ApplyFilter(IQueryable<warehouse_shipment> query, WarehouseShipmentFilter f)
        {
            // реализация фильтра
            if (!string.IsNullOrEmpty(f.date)) query = FilterByDate(f);
            else if (!string.IsNullOrEmpty(f.doc_number)) query = FilterByDocNumber(f);
            else if (f.status != null) query = FilterByStatus(f);
            else if (f.batch_id != null) query = FilterByBatchId(f);
            return query;
        }

        private IQueryable<warehouse_shipment> FilterByStatus(WarehouseShipmentFilter f)
        {
            // Tests the status of the related warehouse row, not a column of the shipment itself.
            IQueryable<warehouse_shipment> q = db.warehouse_shipment.Where(s => s.warehouse.status == f.status);
            return q;
        }

        private IQueryable<warehouse_shipment> FilterByBatchId(WarehouseShipmentFilter f)
        {
            // ToList runs the batch lookup at once and brings the shipment ids into memory, and
            // Contains on that list becomes an IN list in the second query. Example: batch 7
            // linked to shipments 3 and 9 yields shipments with id 3 or 9.
            var ship_batch_q = db.warehouse_shipment2batch.Where(s => s.batch_id == f.batch_id)
                .Select(s => s.shipment_id).ToList();
            IQueryable<warehouse_shipment> q = db.warehouse_shipment.Where(s => ship_batch_q.Contains(s.id));
            return q;
        }

        private IQueryable<warehouse_shipment> FilterByDocNumber(WarehouseShipmentFilter f)
        {
            IQueryable<warehouse_shipment> q;
            if (f.status != null)
            {
                // doc_number matches as a substring, so 12 also matches A-120.
                q = db.warehouse_shipment.Where(s => s.warehouse.status == f.status && s.doc_number.Contains(f.doc_number));
            }
            else
            {
                q = db.warehouse_shipment.Where(s => s.doc_number.Contains(f.doc_number));
            }

            return q;
        }

        private IQueryable<warehouse_shipment> FilterByDate(WarehouseShipmentFilter f)
        {
            var date = new DateTime();
            // The text must match yyyy-MM-dd exactly; on a failed parse date is set to the
            // DateTime default, 0001-01-01, and the filter looks for that day.
            DateTime.TryParseExact(f.date, "yyyy-MM-dd",
                null,
                System.Globalization.DateTimeStyles.None,
                out date);
            IQueryable<warehouse_shipment> q;
            if (f.status != null)
            {
                // doc_number is applied only together with status; with date and doc_number but no
                // status, the else branch filters by date alone.
                if (!string.IsNullOrEmpty(f.doc_number))
                    q = db.warehouse_shipment.Where(s => s.warehouse.date.Year == date.Year && s.warehouse.date.Month == date.Month && s.warehouse.date.Day == date.Day && s.warehouse.status == f.status && s.doc_number.Contains(f.doc_number));
                else
                    q = db.warehouse_shipment.Where(s => s.warehouse.date.Year == date.Year && s.warehouse.date.Month == date.Month && s.warehouse.date.Day == date.Day && s.warehouse.status == f.status);
            }
            else
            {
                // Comparing Year, Month and Day separately matches every time of day within the
                // parsed date.
                q = db.warehouse_shipment.Where(s => s.warehouse.date.Year == date.Year && s.warehouse.date.Month == date.Month && s.warehouse.date.Day == date.Day);   
            }
            return q;
        }

        /// <summary>
        /// The first set flag in the order date, id, status, doc_number decides the key. With no
        /// flag, paged queries still order by id because Skip needs an ordered query, while unpaged
        /// ones are returned unsorted.
        /// </summary>
        private IQueryable<warehouse_shipment> ApplySortOrder(IQueryable<warehouse_shipment> query, WarehouseShipmentFilter f, int? skip = null, int? pageSize = null)
        {
            // реализация сортировки с пагинацией
            IQueryable<warehouse_shipment> q = query;
            if (f.sort_by_date) q = SortByDate(query, f, skip, pageSize);
            else if (f.sort_by_id) q = SortById(query, f, skip, pageSize);
            else if (f.sort_by_status) q = SortByStatus(query, f, skip, pageSize);
            else if (f.sort_by_doc_number) q = SortByDocNumber(query, f, skip, pageSize);
            else if (skip != null && pageSize != null) q = SortById(query, f, skip, pageSize);
            return q;
        }

        private static IQueryable<warehouse_shipment> SortByDocNumber(IQueryable<warehouse_shipment> query, WarehouseShipmentFilter f, int? skip, int? pageSize)
        {
            // The page is cut only when both skip and pageSize are given; otherwise the full
            // ordered query is returned.
            var q = f.direction == "asc" ?
                skip != null && pageSize != null ? query.OrderBy(p => p.doc_number).Skip(skip.Value).Take(pageSize.Value) : query.OrderBy(p => p.doc_number) :
                skip != null && pageSize != null ? query.OrderByDescending(p => p.doc_number).Skip(skip.Value).Take(pageSize.Value) : query.OrderByDescending(p => p.doc_number);
            return q;
        }

        private static IQueryable<warehouse_shipment> SortByStatus(IQueryable<warehouse_shipment> query, WarehouseShipmentFilter f, int? skip, int? pageSize)
        {
            var q = f.direction == "asc" ?
                skip != null && pageSize != null ? query.OrderBy(p => p.warehouse.status).Skip(skip.Value).Take(pageSize.Value) : query.OrderBy(p => p.warehouse.status) :
                skip != null && pageSize != null ? query.OrderByDescending(p => p.warehouse.status).Skip(skip.Value).Take(pageSize.Value) : query.OrderByDescending(p => p.warehouse.status);
            return q;
        }

        private static IQueryable<warehouse_shipment> SortById(IQueryable<warehouse_shipment> query, WarehouseShipmentFilter f, int? skip, int? pageSize)
        {
            // Also the fallback order for paged queries with no sort flag, which with direction
            // unset means id descending.
            var q = f.direction == "asc" ?
                skip != null && pageSize != null ? query.OrderBy(p => p.id).Skip(skip.Value).Take(pageSize.Value) : query.OrderBy(p => p.id) :
                skip != null && pageSize != null ? query.OrderByDescending(p => p.id).Skip(skip.Value).Take(pageSize.Value) : query.OrderByDescending(p => p.id);
            return q;
        }

        private static IQueryable<warehouse_shipment> SortByDate(IQueryable<warehouse_shipment> query, WarehouseShipmentFilter f, int? skip, int? pageSize)
        {
            // Sorts by the full warehouse date including time, while FilterByDate matches by day
            // only.
            var q = f.direction == "asc" ?
                skip != null && pageSize != null ? query.OrderBy(p => p.warehouse.date).Skip(skip.Value).Take(pageSize.Value) : query.OrderBy(p => p.warehouse.date) :
                skip != null && pageSize != null ? query.OrderByDescending(p => p.warehouse.date).Skip(skip.Value).Take(pageSize.Value) : query.OrderByDescending(p => p.warehouse.date);
            return q;
        }
    }

}
