/*
 * Count and the filter-based Find overloads pass a ProductionFilter to ApplyFilter, which picks
 * one criterion branch and builds a fresh query over db.production. The Find overloads then hand
 * that query to ApplySortOrder, which orders by the first sort flag that is true and pages the
 * result when given both skip and a page size. The paged Find also reports the number of matching
 * rows before paging and fills in default paging values. Single-row reads and writes go straight
 * to the DbSet, and the bulk operations throw NotSupportedException.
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
    /// Repository for production runs over the shared SolrifenContext. Create, Update and Delete only
    /// stage changes in the context; nothing is written until the caller saves it.
    /// </summary>
    public class ProductionRepository : IRepository<production>
    {
        /// <summary>
        /// Every member works through this one context, so rows it reads are tracked by the
        /// caller's context and staged changes wait for that context to be saved.
        /// </summary>
        private readonly SolrifenContext db;

        public ProductionRepository(SolrifenContext context)
        {
            db = context;
        }

        public IEnumerable<production> GetAll()
        {
            // The DbSet is returned without being run, so each enumeration by the caller sends a
            // new query to the database.
            return db.production;
        }

        public production Get(int id)
        {
            // DbSet.Find first looks among entities the context already tracks and queries the
            // database only if none matches; it returns null when no row has that id.
            return db.production.Find(id);
        }

        public void Create(production v)
        {
            db.production.Add(v);
        }

        public void Update(production v)
        {
            // Setting the state to Modified attaches a detached entity and marks all its scalar
            // properties as changed, so the later save writes every column, not just the edited
            // ones.
            db.Entry(v).State = EntityState.Modified;
        }

        public IEnumerable<production> Find(System.Linq.Expressions.Expression<Func<production, bool>> predicate)
        {
            // ToList runs the query at once, unlike GetAll, so the caller receives loaded rows
            // rather than a query.
            return db.production.Where(predicate).ToList();
        }

        public void Delete(int id)
        {
            // The row is loaded first because Remove needs a tracked entity; an unknown id leaves
            // the context untouched and raises no error.
            production v = db.production.Find(id);
            if (v != null)
            {
                db.production.Remove(v);
            }
        }

        public void AddRange(IEnumerable<object> lst)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Counts the rows matching the filter; a filter that is not a ProductionFilter counts
        /// every production row.
        /// </summary>
        public long Count(IFilter filter)
        {
            var f = filter as ProductionFilter;
            // A ProductionFilter goes through the same ApplyFilter as Find, so for the same filter
            // this count matches the count that Find reports.
            return f == null ? db.production.Count() : ApplyFilter(db.production, f).Count();
        }

        public IEnumerable<production> Find(IFilter filter, out long count, int? skip = null, int? pageSize = null)
        {
            // Change detection is switched off on the shared context while the rows are loaded and
            // restored to its previous setting afterwards.
            bool autoDetect = db.Configuration.AutoDetectChangesEnabled;

            IQueryable<production> query = db.production;

            // ApplyFilter and ApplySortOrder read f's fields directly, so unlike Count this
            // overload needs a ProductionFilter.
            var f = filter as ProductionFilter;


            query = ApplyFilter(query, f);
            
            // The count runs as its own query before sorting and paging, so it is the total number
            // of matching rows, not the size of the returned page.
            count = query.Count();


            // A missing, zero or negative page size becomes 10.
            if (pageSize == null || pageSize <= 0)
            {
                pageSize = 10;
            }
            // Example: with 8 matching rows, a page size of 10 and skip 20, skip becomes 0 and all
            // 8 rows come back; with 25 rows and skip 20, skip stays 20 and rows 21 to 25 are
            // returned.
            if (count <= pageSize || skip == null || skip <= 0)
            {
                skip = 0;
            }

            // If no sort_by flag is true, the page is taken in id order.
            query = this.ApplySortOrder(query, f, skip, pageSize);

            db.Configuration.AutoDetectChangesEnabled = false;
            try
            {
                // ToList sends the sorted, paged query to the database here, so the caller gets a
                // loaded list.
                return query.ToList();
            }
            finally
            {
                // The finally block restores the earlier setting even when the query throws.
                db.Configuration.AutoDetectChangesEnabled = autoDetect;
            }
        }

        /// <summary>
        /// Only the first non-empty criterion in this order is used: ids, order name, batch serial,
        /// date, status, GTIN, product name, equipment, status list. A few branches add status,
        /// GTIN or product name inside their own query. All other fields are ignored, and the query passed
        /// in is replaced rather than narrowed. With no criteria the query comes back unchanged.
        /// </summary>
        IQueryable<production> ApplyFilter(IQueryable<production> query, ProductionFilter f)
        {
            if (f.id_list != null &&
                f.id_list.Count > 0)
            {
                query = this.FilterByIdList(f);
            }
            else if (!string.IsNullOrEmpty(f.order_name))
            {
                query = this.FilterByOrderName(f);
            }
            else if (!string.IsNullOrEmpty(f.batch_serial))
            {
                query = this.FilterByBatchSerial(f);
            }
            else if (!string.IsNullOrEmpty(f.date))
            {
                query = this.FilterByDate(f);
            }
            else if (f.status.HasValue)
            {
                query = this.FilterByStatus(f);
            }
            else if (!string.IsNullOrEmpty(f.product_gtin))
            {
                query = this.FilterByGtin(f);
            }
            else if (!string.IsNullOrEmpty(f.product_name))
            {
                query = this.FilterByProductName(f);
            }
            else if (f.equipment_id.HasValue)
            {
                query = this.FilterByEquipment(f);
            }
            else if (f.status_list != null &&
                    f.status_list.Count > 0)
            {
                query = this.FilterByStatusList(f);
            }
            // The lambdas in each branch capture f, so its field values are read when the query
            // runs, not when it is built.
            return query;
        }

        /// <summary>
        /// The equipment, with the status list when one is given.
        /// </summary>
        IQueryable<production> FilterByEquipment(ProductionFilter f)
        {
            // This is the one branch where the status list is combined with another criterion; the
            // FilterByStatusList branch is reached only when equipment_id is null.
            if (f.status_list != null &&
                f.status_list.Count > 0)
            {
                return db.production.Where(s => s.equipment_id == f.equipment_id
                        && f.status_list.Contains(s.status));
            }

            return db.production.Where(s => s.equipment_id == f.equipment_id);
        }

        IQueryable<production> FilterByStatusList(ProductionFilter f)
        {
            // The list's Contains becomes a membership test on the status column, matching any
            // status in the list.
            return db.production.Where(s => f.status_list.Contains(s.status));
        }

        IQueryable<production> FilterByProductName(ProductionFilter f)
        {
            // String Contains is a substring match, so part of a product name selects every row
            // whose name includes it.
            return db.production.Where(s => s.product_name.Contains(f.product_name));
        }

        IQueryable<production> FilterByGtin(ProductionFilter f)
        {
            return db.production.Where(s => s.product_gtin.Contains(f.product_gtin));
        }

        IQueryable<production> FilterByStatus(ProductionFilter f)
        {
            IQueryable<production> q;

            // When both are given, the GTIN wins and the product name is ignored: status 2, GTIN
            // "46" and name "abc" filter on status 2 and GTIN only.
            if (!string.IsNullOrEmpty(f.product_gtin))
            {
                q = db.production.Where(s => s.status == f.status.Value
                        && s.product_gtin.Contains(f.product_gtin));
            }
            else if (!string.IsNullOrEmpty(f.product_name))
            {
                q = db.production.Where(s => s.status == f.status.Value
                        && s.product_name.Contains(f.product_name));
            }
            else
            {
                q = db.production.Where(s => s.status == f.status.Value);
            }

            return q;
        }

        IQueryable<production> FilterByDate(ProductionFilter f)
        {
            // The boolean result is not checked. If the text does not match the pattern, date
            // keeps its default, DateTime.MinValue, and the query compares against year 1, month
            // 1, day 1.
            DateTime.TryParseExact(f.date, "yyyy-MM-dd", null,
                        System.Globalization.DateTimeStyles.None, out DateTime date);

            IQueryable<production> q;

            // Six query shapes follow: status is optional, and after it the GTIN is used if given,
            // otherwise the product name.
            if (f.status.HasValue)
            {
                if (!string.IsNullOrEmpty(f.product_gtin))
                {
                    // Comparing year, month and day separately matches every row created on that
                    // calendar day, whatever its time of day.
                    q = db.production.Where(s => s.create_date.Year == date.Year
                    && s.create_date.Month == date.Month
                    && s.create_date.Day == date.Day
                    && s.status == f.status.Value
                    && s.product_gtin.Contains(f.product_gtin));
                }
                else if (!string.IsNullOrEmpty(f.product_name))
                {
                    q = db.production.Where(s => s.create_date.Year == date.Year
                    && s.create_date.Month == date.Month
                    && s.create_date.Day == date.Day
                    && s.status == f.status.Value
                    && s.product_name.Contains(f.product_name));
                }
                else
                {
                    q = db.production.Where(s => s.create_date.Year == date.Year
                    && s.create_date.Month == date.Month
                    && s.create_date.Day == date.Day
                    && s.status == f.status.Value
                    );
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(f.product_gtin))
                {
                    q = db.production.Where(s => s.create_date.Year == date.Year
                    && s.create_date.Month == date.Month
                    && s.create_date.Day == date.Day
                    && s.product_gtin.Contains(f.product_gtin));
                }
                else if (!string.IsNullOrEmpty(f.product_name))
                {
                    q = db.production.Where(s => s.create_date.Year == date.Year
                    && s.create_date.Month == date.Month
                    && s.create_date.Day == date.Day
                    && s.product_name.Contains(f.product_name));
                }
                else
                {
                    q = db.production.Where(s => s.create_date.Year == date.Year
                    && s.create_date.Month == date.Month
                    && s.create_date.Day == date.Day
                    );
                }
                
            }

            return q;
        }

        IQueryable<production> FilterByBatchSerial(ProductionFilter f)
        {
            IQueryable<production> q;

            // Status is the only extra criterion here; a GTIN or product name set on the filter is
            // ignored.
            if (f.status.HasValue)
            {
                // The serial is compared through the batch navigation property, as a substring
                // match.
                q = db.production.Where(s => s.batch.batch_serial.Contains(f.batch_serial) &&
                    s.status == f.status.Value);
            }
            else
            {
                q = db.production.Where(s => s.batch.batch_serial.Contains(f.batch_serial));
            }

            return q;
        }

        IQueryable<production> FilterByOrderName(ProductionFilter f)
        {
            // Only the order name is applied; status, GTIN and the other criteria are ignored in
            // this branch.
            return db.production.Where(s => s.order_name.Contains(f.order_name));
        }

        IQueryable<production> FilterByIdList(ProductionFilter f)
        {
            // The id list becomes a membership test, returning rows whose id is in the list, in no
            // set order until a sort is applied.
            return db.production.Where(s => f.id_list.Contains(s.id));
        }


        /// <summary>
        /// Flags are tried in this order: date, product name, GTIN, status, batch serial,
        /// sn_amount, equipment name, id. The first flag that is true decides the order, and null
        /// or false flags are passed over. A page is cut only when both skip and pageSize are
        /// non-null; the paged Find always passes both, the unpaged Find passes neither.
        /// </summary>
        IQueryable<production> ApplySortOrder(IQueryable<production> query, ProductionFilter f, int? skip = null, int? pageSize = null)
        {
            var q = query;
            if (f.sort_by_date.HasValue)
            {
                if (f.sort_by_date.Value)
                {
                    // The direction must equal "asc" exactly; any other value, including null or
                    // "ASC", sorts descending.
                    if (f.direction == "asc")
                    {
                        if (skip != null && pageSize != null)
                        {
                            // Skip comes after OrderBy because LINQ to Entities accepts Skip only
                            // on an ordered query.
                            q = query.OrderBy(p => p.create_date).Skip((int)skip).Take((int)pageSize);
                        }
                        else
                        {
                            q = query.OrderBy(p => p.create_date);
                        }

                    }
                    else
                    {
                        if (skip != null && pageSize != null)
                        {
                            q = query.OrderByDescending(p => p.create_date).Skip((int)skip).Take((int)pageSize);
                        }
                        else
                        {
                            q = query.OrderByDescending(p => p.create_date);
                        }
                    }
                    return q;
                }
            }

            if (f.sort_by_product_name.HasValue)
            {
                if (f.sort_by_product_name.Value)
                {
                    if (f.direction == "asc")
                    {
                        if (skip != null && pageSize != null)
                        {
                            q = query.OrderBy(p => p.product_name).Skip((int)skip).Take((int)pageSize);
                        }
                        else
                        {
                            q = query.OrderBy(p => p.product_name);
                        }
                    }
                    else
                    {
                        if (skip != null && pageSize != null)
                        {
                            q = query.OrderByDescending(p => p.product_name).Skip((int)skip).Take((int)pageSize);

                        }
                        else
                        {
                            q = query.OrderByDescending(p => p.product_name);
                        }
                    }
                    return q;
                }
            }
            if (f.sort_by_product_gtin.HasValue)
            {
                if (f.sort_by_product_gtin.Value)
                {
                    if (f.direction == "asc")
                    {
                        if (skip != null && pageSize != null)
                        {
                            q = query.OrderBy(p => p.product_gtin).Skip((int)skip).Take((int)pageSize);
                        }
                        else
                        {
                            q = query.OrderBy(p => p.product_gtin);
                        }
                    }
                    else
                    {
                        if (skip != null && pageSize != null)
                        {
                            q = query.OrderByDescending(p => p.product_gtin).Skip((int)skip).Take((int)pageSize);
                        }
                        else
                        {
                            q = query.OrderByDescending(p => p.product_gtin);
                        }
                    }
                    return q;
                }
            }
            if (f.sort_by_status.HasValue)
            {
                if (f.sort_by_status.Value)
                {
                    if (f.direction == "asc")
                    {
                        if (skip != null && pageSize != null)
                        {
                            q = query.OrderBy(p => p.status).Skip((int)skip).Take((int)pageSize);
                        }
                        else
                        {
                            q = query.OrderBy(p => p.status);
                        }
                    }
                    else
                    {
                        if (skip != null && pageSize != null)
                        {
                            q = query.OrderByDescending(p => p.status).Skip((int)skip).Take((int)pageSize);
                        }
                        else
                        {
                            q = query.OrderByDescending(p => p.status);
                        }
                    }
                    return q;
                }
            }

            if (f.sort_by_batch.HasValue)
            {
                if (f.sort_by_batch.Value)
                {
                    if (f.direction == "asc")
                    {
                        if (skip != null && pageSize != null)
                        {
                            // Sorting uses the serial of the related batch, reached through the
                            // navigation property.
                            q = query.OrderBy(p => p.batch.batch_serial).Skip((int)skip).Take((int)pageSize);
                        }
                        else
                        {
                            q = query.OrderBy(p => p.batch.batch_serial);
                        }
                    }
                    else
                    {
                        if (skip != null && pageSize != null)
                        {
                            q = query.OrderByDescending(p => p.batch.batch_serial).Skip((int)skip).Take((int)pageSize);
                        }
                        else
                        {
                            q = query.OrderByDescending(p => p.batch.batch_serial);
                        }
                    }
                    return q;
                }
            }
            if (f.sort_by_sn_amount.HasValue)
            {
                if (f.sort_by_sn_amount.Value)
                {
                    if (f.direction == "asc")
                    {
                        if (skip != null && pageSize != null)
                        {
                            // sn_amount is sorted as its stored value, with the same direction
                            // rule as the other flags.
                            q = query.OrderBy(p => p.sn_amount).Skip((int)skip).Take((int)pageSize);
                        }
                        else
                        {
                            q = query.OrderBy(p => p.sn_amount);
                        }
                    }
                    else
                    {
                        if (skip != null && pageSize != null)
                        {
                            q = query.OrderByDescending(p => p.sn_amount).Skip((int)skip).Take((int)pageSize);
                        }
                        else
                        {
                            q = query.OrderByDescending(p => p.sn_amount);
                        }
                    }
                    return q;
                }
            }

            if (f.sort_by_equipment.HasValue)
            {
                if (f.sort_by_equipment.Value)
                {
                    if (f.direction == "asc")
                    {
                        if (skip != null && pageSize != null)
                        {
                            // Sorting uses the name of the related equipment, not equipment_id.
                            q = query.OrderBy(p => p.equipment.equipment_name).Skip((int)skip).Take((int)pageSize);
                        }
                        else
                        {
                            q = query.OrderBy(p => p.equipment.equipment_name);
                        }
                    }
                    else
                    {
                        if (skip != null && pageSize != null)
                        {
                            q = query.OrderByDescending(p => p.equipment.equipment_name).Skip((int)skip).Take((int)pageSize);
                        }
                        else
                        {
                            q = query.OrderByDescending(p => p.equipment.equipment_name);
                        }
                    }
                    return q;
                }
            }
            // This branch does not return early, but once it has run q is no longer the same
            // object as query, so the fallback below leaves it alone.
            if (f.sort_by_id.HasValue)
            {
                if (f.sort_by_id.Value)
                {
                    if (f.direction == "asc")
                    {
                        if (skip != null && pageSize != null)
                        {
                            q = query.OrderBy(p => p.id).Skip((int)skip).Take((int)pageSize);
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
                            q = query.OrderByDescending(p => p.id).Skip((int)skip).Take((int)pageSize);
                        }
                        else
                        {
                            q = query.OrderByDescending(p => p.id);
                        }

                    }
                }
            }
            // When no flag is true the query is left unordered, and its row order is whatever the
            // database returns; a paged request is then ordered by id so that a page can be taken.
            if (q == query && skip != null && pageSize != null)
            {
                // The id order here is needed because Skip on an unordered query is rejected by
                // LINQ to Entities.
                q = query.OrderBy(p => p.id).Skip((int)skip).Take((int)pageSize);
            }
            return q;
        }

        /// <summary>
        /// This overload reports no count and passes no paging values, so every matching row is
        /// returned, ordered only if a sort flag is true.
        /// </summary>
        public IEnumerable<production> Find(IFilter filter)
        {
            // As in the paged Find, change detection is turned off only while the rows load and
            // then set back.
            bool autoDetect = db.Configuration.AutoDetectChangesEnabled;

            IQueryable<production> query = db.production;

            var f = filter as ProductionFilter;


            query = ApplyFilter(query, f);

            query = this.ApplySortOrder(query, f);

            db.Configuration.AutoDetectChangesEnabled = false;
            try
            {
                return query.ToList();
            }
            finally
            {
                db.Configuration.AutoDetectChangesEnabled = autoDetect;
            }
        }

        public void Update(IFilter filter, IUpdateObject uo)
        {
            // Updates by filter are not supported; single rows go through Update(production).
            throw new NotSupportedException();
        }

        public void Delete(IFilter filter)
        {
            // Deletes by filter are not supported; single rows go through Delete(int).
            throw new NotSupportedException();
        }
    }
}
