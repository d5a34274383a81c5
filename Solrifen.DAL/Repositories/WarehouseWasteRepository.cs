/*
 * Defines the filter and the repository for warehouse_waste rows, which share one context in the
 * same way as the warehouse repository. A WarehouseWasteFilter selects rows either by the date of
 * the linked warehouse or by package serial, and it can ask for a date sort. ApplyFilter and
 * ApplySortOrder turn the filter into a query that Find materializes, paging it when a skip and
 * page size are given. Create, Update and Delete only stage changes on the context.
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
    public class WarehouseWasteFilter : IFilter
    {
        /// <summary>
        /// Defaults: no date sort, ascending direction, and substring matching on serial.
        /// </summary>
        public WarehouseWasteFilter()
        {
            sort_by_date = false;
            direction_asc = true;
            serial_strict = false;
        }

        public string date { get; set; }
        public string serial { get; set; }
        public bool sort_by_date { get; set; }
        public bool direction_asc { get; set; }
        /// <summary>
        /// When true the serial must equal the stored package_serial. Otherwise any package_serial
        /// containing it matches, so "A12" finds "XA123".
        /// </summary>
        public bool serial_strict { get; set; }
    }

    public class WarehouseWasteRepository : IRepository<warehouse_waste>
    {
        SolrifenContext db;
        public WarehouseWasteRepository(SolrifenContext context) { db = context; }

        public void AddRange(IEnumerable<object> lst)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Without a WarehouseWasteFilter, including the default null, every row is counted.
        /// </summary>
        public long Count(IFilter filter = null)
        {
            var f = filter as WarehouseWasteFilter;
            return f == null ? db.warehouse_waste.Count() : ApplyFilter(db.warehouse_waste, f).Count();
        }

        public void Create(warehouse_waste item)
        {
            db.warehouse_waste.Add(item);
        }

        public void Delete(IFilter filter)
        {
            throw new NotImplementedException();
        }

        public void Delete(int id)
        {
            warehouse_waste sup = db.warehouse_waste.Find(id);
            if (sup != null) db.warehouse_waste.Remove(sup);
        }

        public IEnumerable<warehouse_waste> Find(IFilter filter)
        {
            db.Configuration.AutoDetectChangesEnabled = false;
            IQueryable<warehouse_waste> query = db.warehouse_waste;
            WarehouseWasteFilter f = filter as WarehouseWasteFilter;

            // Needs a WarehouseWasteFilter, because ApplyFilter reads its fields directly.
            query = ApplyFilter(query, f);
            query = ApplySortOrder(query, f);

            return query.ToList();
        }

        public IEnumerable<warehouse_waste> Find(IFilter filter, out long count, int? skip = null, int? pageSize = null)
        {
            db.Configuration.AutoDetectChangesEnabled = false;
            IQueryable<warehouse_waste> query = db.warehouse_waste;
            WarehouseWasteFilter f = filter as WarehouseWasteFilter;

            query = ApplyFilter(query, f);

            count = query.Count();
            if (!pageSize.HasValue || pageSize.Value <= 0) pageSize = 10;
            // Same paging rules as the warehouse repository: the page size defaults to 10, and
            // skip, a row offset, resets to 0 when all matches fit on one page.
            if (count <= pageSize.Value || !skip.HasValue || skip.Value <= 0) skip = 0;

            query = ApplySortOrder(query, f, skip, pageSize);

            return query.ToList();
        }

        public warehouse_waste Get(int id)
        {
            return db.warehouse_waste.Find(id);
        }

        public IEnumerable<warehouse_waste> GetAll()
        {
            return db.warehouse_waste;
        }

        public void Update(warehouse_waste item)
        {
            db.Entry(item).State = EntityState.Modified;
        }

        public void Update(IFilter filter, IUpdateObject uo)
        {
            throw new NotImplementedException();
        }

        private IQueryable<warehouse_waste> ApplyFilter(IQueryable<warehouse_waste> query, WarehouseWasteFilter f)
        {
            // Date wins over serial, so a given date causes the serial to be ignored. Each branch
            // starts from the full table rather than from the query passed in.
            if (!string.IsNullOrEmpty(f.date))
            {
                DateTime date = DateTime.MinValue;
                // An unparsable string leaves date at DateTime.MinValue, and that day is then used
                // for the match.
                DateTime.TryParseExact(
                        f.date,
                        "yyyy-MM-dd",
                        null,
                        DateTimeStyles.None,
                        out date);

                // Matches on the date of the linked warehouse by year, month and day, so its time
                // of day is ignored.
                query = db.warehouse_waste.Where(s => s.warehouse.date.Year == date.Year && s.warehouse.date.Month == date.Month && s.warehouse.date.Day == date.Day);
            }
            else if (!string.IsNullOrEmpty(f.serial))
            {
                if (f.serial_strict)
                    query = db.warehouse_waste.Where(s => s.package_serial == f.serial);
                else
                    query = db.warehouse_waste.Where(s => s.package_serial.Contains(f.serial));
            }

            return query;
        }

        private IQueryable<warehouse_waste> ApplySortOrder(IQueryable<warehouse_waste> query, WarehouseWasteFilter f, int? skip = null, int? pageSize = null)
        {
            IQueryable<warehouse_waste> _query = query;

            // Date is the only sort key. Without it, a paged query is taken in id order.
            if (f.sort_by_date)
            {
                // Direction only matters for the date sort. The id fallback used for paging is
                // always ascending.
                if (f.direction_asc)
                    _query = (skip.HasValue && pageSize.HasValue) ? query.OrderBy(p => p.warehouse.date).Skip(skip.Value).Take(pageSize.Value) : query.OrderBy(p => p.warehouse.date);
                else
                    _query = (skip.HasValue && pageSize.HasValue) ? query.OrderByDescending(p => p.warehouse.date).Skip(skip.Value).Take(pageSize.Value) : query.OrderByDescending(p => p.warehouse.date);
            }
            else if (skip.HasValue && pageSize.HasValue)
                _query = query.OrderBy(p => p.id).Skip(skip.Value).Take(pageSize.Value);
            return _query;
        }
    }
}
