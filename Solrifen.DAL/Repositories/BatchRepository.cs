/*
 * Builds Entity Framework queries over the batch set from a BatchFilter and serves them through
 * the IRepository<batch> operations. Find passes the filter to ApplyFilter, which picks one
 * Filter* method by a fixed priority. Each Filter* method starts from db.batch and adds only the
 * secondary criteria its own branches handle. The paged Find overload counts the filtered rows,
 * normalises skip and page size, then hands the query to ApplySortOrder, which orders and pages in
 * one step. Create, Update and Delete by id change only the context's tracked state, so nothing
 * reaches the database until SaveChanges runs on it.
 */
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Entity;

namespace Solrifen.DAL.Repositories
{
    /// <summary>
    /// Search and sort criteria for BatchRepository; a string criterion counts as set only when
    /// non-empty, and which criteria act together depends on the Filter* branch chosen.
    /// </summary>
    public class BatchFilter : IFilter
    {
        public string serial { get; set; }
        /// <summary>
        /// When true the serial must equal batch_serial exactly; when false any batch_serial
        /// containing it matches.
        /// </summary>
        public bool serial_strict { get; set; }
        public string product_gtin { get; set; }
        public string product_name { get; set; }
        public int? status { get; set; }
        public int? id { get; set; }
        public IEnumerable<int> id_list { get; set; }
        /// <summary>
        /// Parsed with the exact format yyyy-MM-dd, and only the calendar day is compared.
        /// </summary>
        public string date { get; set; }
        /// <summary>
        /// ApplySortOrder checks the sort flags in the order date, product name, gtin, serial,
        /// status, amount, and the first one that is true wins.
        /// </summary>
        public bool? sort_by_date { get; set; }
        public bool? sort_by_status { get; set; }
        public bool? sort_by_product_gtin { get; set; }
        public bool? sort_by_product_name { get; set; }
        public bool? sort_by_serial { get; set; }
        public bool? sort_by_amount { get; set; }
        /// <summary>
        /// Only "asc" gives ascending order; any other value, including null, sorts descending.
        /// </summary>
        public string direction { get; set; }
        public int? sn_amount { get; set; }
        /// <summary>
        /// Comparison used with sn_amount: "=" and "&gt;" are matched literally, and any other
        /// non-empty value means less-than.
        /// </summary>
        public string operation { get; set; }
        
    }

    public class BatchRepository : IRepository<batch>
    {
        /// <summary>
        /// The context comes from the caller and may be shared; this repository neither creates nor
        /// disposes it.
        /// </summary>
        SolrifenContext db;
        public BatchRepository(SolrifenContext context)
        {
            this.db = context;
        }

        public void AddRange(IEnumerable<object> lst)
        {
            throw new NotImplementedException();
        }

        public void Create(batch item)
        {
            // Only marks the entity as Added; the insert itself happens on SaveChanges.
            this.db.batch.Add(item);
        }
        public void Delete(int id)
        {
            // DbSet.Find checks the context's tracked entities before querying, so a batch that
            // was added but not yet saved is found too; a missing id does nothing.
            batch batch = db.batch.Find(id);
            if (batch != null)
                db.batch.Remove(batch);
        }

        private IQueryable<batch> ApplyFilter(IQueryable<batch> query, BatchFilter f)
        {
            // The priority is serial, date, status, gtin, name, id list, then sn amount, and only
            // the first set criterion chooses the branch. For example, a filter with both
            // product_gtin and product_name is filtered by gtin alone. When none is set, the
            // incoming query is returned unchanged, i.e. all batches.
            if (!String.IsNullOrEmpty(f.serial))
            {
                query = FilterBySerial(f);
            }
            else if (!String.IsNullOrEmpty(f.date))
            {
                query = FilterByDate(f);
            }
            else if (f.status.HasValue)
            {
                query = FilterByStatus(f);
            }
            else if (!String.IsNullOrEmpty(f.product_gtin))
            {
                query = FilterByGtin(f);
            }
            else if (!String.IsNullOrEmpty(f.product_name))
            {
                query = FilterByProductName(f);
            }
            else if(f.id_list != null && f.id_list.Count() > 0)
            {
                query = FilterByBatchIds(f);
            }
            else if (f.sn_amount.HasValue && !String.IsNullOrEmpty(f.operation))
            {
                query = FilterBySnAmount(f);
            }
            return query;
        }

        private IQueryable<batch> FilterBySnAmount(BatchFilter f)
        {
            IQueryable<batch> q;
            // Example: sn_amount 500 with operation "<=" takes the final branch and keeps batches
            // whose production sn_amount is below 500.
            if (f.operation == "=")
                q = db.batch.Where(s => s.production.sn_amount == f.sn_amount.Value);
            else if (f.operation == ">")
                q = db.batch.Where(s => s.production.sn_amount > f.sn_amount.Value);
            else
                q = db.batch.Where(s => s.production.sn_amount < f.sn_amount.Value);
            return q;
        }

        private IQueryable<batch> FilterByBatchIds(BatchFilter f)
        {
            // The id collection is captured in the expression, and EF translates it into a SQL IN
            // list.
            return db.batch.Where(s => f.id_list.Contains(s.batch_id));
        }

        IQueryable<batch> FilterByProductName(BatchFilter f)
        {
            // String.Contains becomes a substring match in SQL, so part of a product name is
            // enough.
            return db.batch.Where(s => s.production.product_name.Contains(f.product_name));
        }

        IQueryable<batch> FilterByGtin(BatchFilter f)
        {
            return db.batch.Where(s => s.production.product_gtin.Contains(f.product_gtin));
        }

        IQueryable<batch> FilterByStatus(BatchFilter f)
        {
            IQueryable<batch> q;
            // Status is combined with at most one more criterion, taken in the order gtin, name,
            // sn amount.
            if (!String.IsNullOrEmpty(f.product_gtin))
                q = db.batch.Where(s => s.batch_status == f.status.Value && s.production.product_gtin.Contains(f.product_gtin));
            else if (!String.IsNullOrEmpty(f.product_name))
                q = db.batch.Where(s => s.batch_status == f.status.Value && s.production.product_name.Contains(f.product_name));
            else if (f.sn_amount.HasValue && !String.IsNullOrEmpty(f.operation))
            {
                if (f.operation == "=")
                    q = db.batch.Where(s => s.batch_status == f.status.Value && s.production.sn_amount == f.sn_amount.Value);
                else if (f.operation == ">")
                    q = db.batch.Where(s => s.batch_status == f.status.Value && s.production.sn_amount > f.sn_amount.Value);
                else
                    q = db.batch.Where(s => s.batch_status == f.status.Value && s.production.sn_amount < f.sn_amount.Value);
            }
            else
                q = db.batch.Where(s => s.batch_status == f.status.Value);
            return q;
        }

        IQueryable<batch> FilterBySerial(BatchFilter f)
        {
            IQueryable<batch> q;
            // Status is the only other criterion combined with the serial here; gtin, name, date
            // and sn amount are not applied on this path.
            if (f.status.HasValue)
            {
                if (f.serial_strict == true)
                    q = db.batch.Where(s => s.batch_serial == f.serial && s.batch_status == f.status.Value);
                else
                    q = db.batch.Where(s => s.batch_serial.Contains(f.serial) && s.batch_status == f.status.Value);
            }
            else
                if (f.serial_strict == true)
                    q = db.batch.Where(s => s.batch_serial == f.serial);
                else
                    q = db.batch.Where(s => s.batch_serial.Contains(f.serial));
            return q;
        }
        IQueryable<batch> FilterByDate(BatchFilter f)
        {
            DateTime date = DateTime.MinValue;
            // The result of TryParseExact is not checked; when parsing fails it sets date to the
            // default DateTime, so only rows from that day can match.
            DateTime.TryParseExact(f.date, @"yyyy-MM-dd", null, System.Globalization.DateTimeStyles.None, out date);
            // Each branch compares Year, Month and Day separately, so the time of day on
            // create_date is ignored; a batch created at 14:30 on the parsed day matches.
            IQueryable<batch> q;
            if (f.status.HasValue)
            {
                if (!String.IsNullOrEmpty(f.product_gtin))
                {
                    q = db.batch.Where(s =>
                        s.create_date.Year == date.Year
                        && s.create_date.Month == date.Month
                        && s.create_date.Day == date.Day
                        && s.batch_status == f.status.Value
                        && s.production.product_gtin.Contains(f.product_gtin)
                    );
                }
                else if (!String.IsNullOrEmpty(f.product_name))
                {
                    q = db.batch.Where(s =>
                        s.create_date.Year == date.Year
                        && s.create_date.Month == date.Month
                        && s.create_date.Day == date.Day
                        && s.batch_status == f.status.Value
                        && s.production.product_name.Contains(f.product_name)
                    );
                }
                else if (f.sn_amount.HasValue && !String.IsNullOrEmpty(f.operation))
                {
                    if (f.operation == "=")
                        q = db.batch.Where(s =>
                            s.create_date.Year == date.Year
                            && s.create_date.Month == date.Month
                            && s.create_date.Day == date.Day
                            && s.batch_status == f.status.Value
                            && s.production.sn_amount == f.sn_amount.Value);
                    else if (f.operation == ">")
                        q = db.batch.Where(s =>
                            s.create_date.Year == date.Year
                            && s.create_date.Month == date.Month
                            && s.create_date.Day == date.Day
                            && s.batch_status == f.status.Value
                            && s.production.sn_amount > f.sn_amount.Value);
                    else
                        q = db.batch.Where(s =>
                            s.create_date.Year == date.Year
                            && s.create_date.Month == date.Month
                            && s.create_date.Day == date.Day
                            && s.batch_status == f.status.Value
                            && s.production.sn_amount < f.sn_amount.Value);
                }
                else
                {
                    q = db.batch.Where(s =>
                        s.create_date.Year == date.Year
                        && s.create_date.Month == date.Month
                        && s.create_date.Day == date.Day
                        && s.batch_status == f.status.Value                
                    );
                }
            }
            else
            {
                // Without a status this path combines the day with gtin or name only; sn_amount
                // and operation are not applied.
                if (!String.IsNullOrEmpty(f.product_gtin))
                {
                    q = db.batch.Where(s =>
                        s.create_date.Year == date.Year
                        && s.create_date.Month == date.Month
                        && s.create_date.Day == date.Day
                        && s.production.product_gtin.Contains(f.product_gtin)
                    );
                }
                else if (!String.IsNullOrEmpty(f.product_name))
                {
                    q = db.batch.Where(s =>
                        s.create_date.Year == date.Year
                        && s.create_date.Month == date.Month
                        && s.create_date.Day == date.Day
                        && s.production.product_name.Contains(f.product_name)
                    );
                }
                else
                {
                    q = db.batch.Where(s =>
                        s.create_date.Year == date.Year
                        && s.create_date.Month == date.Month
                        && s.create_date.Day == date.Day
                    );
                }
            }
            return q;
        }

        /// <summary>
        /// Paging is applied inside the chosen sort branch; with no sort flag set the page is taken
        /// in id order.
        /// </summary>
        private IQueryable<batch> ApplySortOrder(IQueryable<batch> query, BatchFilter f, int? skip, int? pageSize)
        {
            // Both skip and pageSize must be non-null, because every branch reads .Value; the
            // paged Find always sets them.
            IQueryable<batch> q = query;
	        if (f.sort_by_date == true)
            {
                if (f.direction == "asc")
                    q = query.OrderBy(p => p.create_date).Skip(skip.Value).Take(pageSize.Value);
                else
                    q = query.OrderByDescending(p => p.create_date).Skip(skip.Value).Take(pageSize.Value);
            }
            else if (f.sort_by_product_name == true)
            {
                if (f.direction == "asc")
                    q = query.OrderBy(p => p.production.product_name).Skip(skip.Value).Take(pageSize.Value);
                else
                    q = query.OrderByDescending(p => p.production.product_name).Skip(skip.Value).Take(pageSize.Value);
            }
            else if (f.sort_by_product_gtin == true)
            {
                if (f.direction == "asc")
                    q = query.OrderBy(p => p.production.product_gtin).Skip(skip.Value).Take(pageSize.Value);
                else
                    q = query.OrderByDescending(p => p.production.product_gtin).Skip(skip.Value).Take(pageSize.Value);
            }
            else if (f.sort_by_serial == true)
            {
                if (f.direction == "asc")
                    q = query.OrderBy(p => p.batch_serial).Skip(skip.Value).Take(pageSize.Value);
                else
                    q = query.OrderByDescending(p => p.batch_serial).Skip(skip.Value).Take(pageSize.Value);
            }
            else if (f.sort_by_status == true)
            {
                if (f.direction == "asc")
                    q = query.OrderBy(p => p.batch_status).Skip(skip.Value).Take(pageSize.Value);
                else
                    q = query.OrderByDescending(p => p.batch_status).Skip(skip.Value).Take(pageSize.Value);
            }
            else if (f.sort_by_amount == true)
            {
                if (f.direction == "asc")
                    q = query.OrderBy(p => p.production.sn_amount).Skip(skip.Value).Take(pageSize.Value);
                else
                    q = query.OrderByDescending(p => p.production.sn_amount).Skip(skip.Value).Take(pageSize.Value);
            }
            else
                q = query.OrderBy(p => p.batch_id).Skip(skip.Value).Take(pageSize.Value);
	        return q;
        }

        public IEnumerable<batch> Find(IFilter filter)
        {
            // Turns off automatic DetectChanges for faster reads; the setting stays on the shared
            // context after this call returns.
            db.Configuration.AutoDetectChangesEnabled = false;
            IQueryable<batch> q = db.batch;
            // The as-cast gives null for any other IFilter type, and ApplyFilter reads its
            // properties, so a BatchFilter is required.
            var f = filter as BatchFilter;

            q = ApplyFilter(q, f);

            // ToList runs the query now, so the results are loaded before the method returns.
            return q.ToList();
        }

        public IEnumerable<batch> Find(IFilter filter, out long count, int? skip = null, int? pageSize = null)
        {
            db.Configuration.AutoDetectChangesEnabled = false;
            IQueryable<batch> q = db.batch;
            var f = filter as BatchFilter;
            
	        q = ApplyFilter(q, f);

            // The total is taken after filtering but before sorting and paging, so it reports all
            // matches rather than the size of the page.
            count = q.Count();
            // A missing, zero or negative page size becomes 10.
            if (pageSize == null || pageSize <= 0)
                pageSize = 10;
            // skip falls back to 0 when all matches fit on one page or no positive skip was given.
            // With count 8, pageSize 10 and skip 20, all 8 rows come back. With count 25, pageSize
            // 10 and skip 20, rows 21 to 25 come back.
            if (count <= pageSize || skip == null || skip <= 0)
                skip = 0;
            q = ApplySortOrder(q, f, skip, pageSize);
            return q.ToList();
        }

        public batch Get(int id)
        {
            // Uses the same tracked-first lookup as Delete and returns null when no batch has this
            // id.
            return db.batch.Find(id);
        }


        public IEnumerable<batch> GetAll()
        {
            db.Configuration.AutoDetectChangesEnabled = false;
            // Returns the DbSet itself, so nothing is loaded here; each enumeration sends a new
            // query for every batch.
            return db.batch;
        }

        public long Count(IFilter filter = null)
        {
            db.Configuration.AutoDetectChangesEnabled = false;
            Expression<Func<batch, bool>> condition = null;

            if (filter != null)
            {        
                var f = filter as BatchFilter;
                // Only status is considered, and every other BatchFilter criterion is ignored. A
                // null filter, or one without a status, counts all batches.
                if (f.status.HasValue)
                    condition = (x => x.batch_status == f.status.Value);
            }
            return condition != null ? db.batch.Count(condition) : db.batch.Count();
        }

        public void Update(IFilter filter, IUpdateObject uo)
        {
            throw new NotImplementedException();
        }

        public void Update(batch item)
        {
            // Setting the state to Modified attaches a detached entity and marks all its
            // properties for update on the next SaveChanges.
            db.Entry(item).State = EntityState.Modified;
        }


        public void Delete(IFilter filter)
        {
            throw new NotImplementedException();
        }
    }
}
