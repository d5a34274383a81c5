/*
 * Reads and writes warehouse_samples rows through a caller-supplied SolrifenContext. Count and
 * both Find overloads narrow the set with ApplyFilter. Find then orders, and for the paged
 * overload also pages, with ApplySortOrder before materializing the rows with ToList. Create,
 * Delete(int) and Update(item) only stage changes on the context; nothing here saves them.
 * WarehouseSamplesFilter carries the criteria and sort choices these private helpers read.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
    /// <summary>
    /// Within this repository, only batch_serial, doc_number, four of the sort flags (id, product
    /// name, product gtin, batch) and direction are read. Any direction other than exactly "asc",
    /// including null, sorts descending.
    /// </summary>
    public class WarehouseSamplesFilter : IFilter
    {
        public string batch_serial { get; set; }
        public int? status { get; set; }
        public string doc_number { get; set; }
        public DateTime? doc_date { get; set; }
        public string date { get; set; }
	    /// <summary>
	    /// The sort flags are nullable and compared with == true, so both null and false mean the
	    /// flag is off.
	    /// </summary>
	    public bool? sort_by_date { get; set; }
	    public bool? sort_by_status { get; set; }
	    public bool? sort_by_product_gtin { get; set; }
	    public bool? sort_by_product_name { get; set; }
	    public bool? sort_by_order_name { get; set; }
	    public bool? sort_by_batch { get; set; }
	    public bool? sort_by_sn_amount { get; set; }
	    public bool? sort_by_equipment { get; set; }
	    public bool? sort_by_id { get; set; }
        public string direction { get; set; }
    }

    public class WarehouseSamplesRepository : IRepository<warehouse_samples>
    {
        /// <summary>
        /// This is the one context every method works through, so staged adds, removals and
        /// modifications remain pending on it for the caller to save.
        /// </summary>
        private SolrifenContext db;

        public WarehouseSamplesRepository(SolrifenContext context)
        {
            db = context;
        }

        public void AddRange(IEnumerable<object> lst)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Counts the samples matching the filter; a filter that is not a WarehouseSamplesFilter
        /// counts every sample in the table.
        /// </summary>
        public long Count(IFilter filter = null)
        {
            var f = filter as WarehouseSamplesFilter;
            // With a matching filter the count runs on the filtered query. With any other filter,
            // including null, the whole table is counted.
            return f == null ? db.warehouse_samples.Count() : ApplyFilter(db.warehouse_samples, f).Count();
        }


        public void Create(warehouse_samples item)
        {
            db.warehouse_samples.Add(item);
        }

        public void Delete(IFilter filter)
        {
            throw new NotImplementedException();
        }

        public void Delete(int id)
        {
            // An id that is not found is ignored, so deleting a missing row does nothing.
            var item = db.warehouse_samples.Find(id);
            if (item != null) db.warehouse_samples.Remove(item);
        }

        public IEnumerable<warehouse_samples> Find(IFilter filter)
        {
            // Automatic change detection is switched off on the shared context before querying,
            // and it is left that way afterward.
            db.Configuration.AutoDetectChangesEnabled = false;
            IQueryable<warehouse_samples> query = db.warehouse_samples;
            var f = filter as WarehouseSamplesFilter;
            query = ApplyFilter(query, f);
            query = ApplySortOrder(query, f);

            return query.ToList();
        }

        public IEnumerable<warehouse_samples> Find(IFilter filter, out long count, int? skip = null, int? pageSize = null)
        {
            db.Configuration.AutoDetectChangesEnabled = false;
            IQueryable<warehouse_samples> query = db.warehouse_samples;
            var f = filter as WarehouseSamplesFilter;
            query = ApplyFilter(query, f);

            // The total is taken before ordering and paging, so it counts every match rather than
            // just one page.
            count = query.Count();

            // Example: with pageSize null and 25 matches, pageSize becomes 10 and skip 20 returns
            // rows 21–25. With 8 matches, skip is reset to 0 and the single page holds all 8 rows.
            if (pageSize == null || pageSize <= 0) pageSize = 10;
            if (count <= pageSize || skip == null || skip <= 0) skip = 0;

            // By this point skip and pageSize are both non-null, so the result is always ordered
            // and paged.
            query = ApplySortOrder(query, f, skip, pageSize);

            return query.ToList();
        }

        public warehouse_samples Get(int id)
        {
            return db.warehouse_samples.Find(id);
        }


        public IEnumerable<warehouse_samples> GetAll()
        {
            // The set itself is returned unfiltered, so each enumeration queries the table again.
            return db.warehouse_samples;
        }


        public void Update(warehouse_samples item)
        {
            // The item is attached if needed and all of its properties are flagged as modified, so
            // the whole row is written on save.
            db.Entry(item).State = EntityState.Modified;
        }

        public void Update(IFilter filter, IUpdateObject uo)
        {
            throw new NotImplementedException();
        }


        private IQueryable<warehouse_samples> ApplyFilter(IQueryable<warehouse_samples> query, WarehouseSamplesFilter f)
        {
            // batch_serial takes precedence and must match exactly, in which case doc_number is
            // ignored. doc_number matches as a substring.
            if (!string.IsNullOrEmpty(f.batch_serial))
            {
                query = db.warehouse_samples.Where(s => s.batch.batch_serial == f.batch_serial);
            }
            else if (!string.IsNullOrEmpty(f.doc_number))
            {
                query = db.warehouse_samples.Where(s => s.doc_number.Contains(f.doc_number));
            }
            // When neither criterion is set, the incoming query passes through unchanged.
            return query;
        }

        private IQueryable<warehouse_samples> ApplySortOrder(IQueryable<warehouse_samples> query, WarehouseSamplesFilter f,
                                                    int? skip = null, int? pageSize = null)
        {
            var q = query;

            // The sort flags are checked in order — id, product name, product gtin, batch — and
            // the first one that is true wins. Skip and Take are applied only after the ordering,
            // so each page is taken from a stable order.
            if (f.sort_by_id == true)
            {
                if (f.direction == "asc")
                    if (skip != null && pageSize != null)
                        q = query.OrderBy(p => p.id).Skip(skip.Value).Take(pageSize.Value);
                    else q = query.OrderBy(p => p.id);
                else
                if (skip != null && pageSize != null)
                    q = query.OrderByDescending(p => p.id).Skip(skip.Value).Take(pageSize.Value);
                else q = query.OrderByDescending(p => p.id);
            }
            else if (f.sort_by_product_name == true)
            {
                // The product name and gtin sorts reach through the batch and production
                // navigation properties and compare the related columns.
                if (f.direction == "asc")
                    if (skip != null && pageSize != null)
                        q = query.OrderBy(p => p.batch.production.product_name).Skip(skip.Value).Take(pageSize.Value);
                    else q = query.OrderBy(p => p.batch.production.product_name);
                else
                    if (skip != null && pageSize != null)
                        q = query.OrderByDescending(p => p.batch.production.product_name).Skip(skip.Value).Take(pageSize.Value);
                    else q = query.OrderByDescending(p => p.batch.production.product_name);
            }
            else if (f.sort_by_product_gtin == true)
            {
                if (f.direction == "asc")
                    if (skip != null && pageSize != null)
                        q = query.OrderBy(p => p.batch.production.product_gtin).Skip(skip.Value).Take(pageSize.Value);
                    else q = query.OrderBy(p => p.batch.production.product_gtin);
                else
                    if (skip != null && pageSize != null)
                        q = query.OrderByDescending(p => p.batch.production.product_gtin).Skip(skip.Value).Take(pageSize.Value);
                    else q = query.OrderByDescending(p => p.batch.production.product_gtin);
            }
			else if (f.sort_by_batch == true)
			{
				// The batch sort orders by the related batch's serial, the same field that the
				// batch filter matches on.
				if (f.direction == "asc")
					if (skip != null && pageSize != null)
						q = query.OrderBy(p => p.batch.batch_serial).Skip(skip.Value).Take(pageSize.Value);
					else q = query.OrderBy(p => p.batch.batch_serial);
				else
					if (skip != null && pageSize != null)
						q = query.OrderByDescending(p => p.batch.batch_serial).Skip(skip.Value).Take(pageSize.Value);
					else q = query.OrderByDescending(p => p.batch.batch_serial);
			}
			else if (skip != null && pageSize != null)
				q = query.OrderBy(p => p.id).Skip(skip.Value).Take(pageSize.Value);
			// With no sort flag set, a paged query is ordered by id so skip and pageSize can be
			// applied; an unpaged query is returned unordered.
			return q;
        }
    }
}
