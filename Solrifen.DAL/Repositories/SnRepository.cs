/*
 * Exposes the `sn` table of a `SolrifenContext` as a repository, reading it through filter objects
 * and changing it in two ways. `Create`, `AddRange`, `Delete(int)`, `DeleteRange` and `Update(sn)`
 * only stage changes on the context. The filter-based `Delete` and `Update` issue set-based
 * statements through EntityFramework.Extensions instead. Reads pass an `SnFilter` to
 * `ApplyFilter`, which picks exactly one criterion by a fixed precedence and builds a fresh query
 * from `db.sn`. `Find` then counts that query and, when paging, hands it to `ApplySortOrder` for
 * ordering and a page window. Every reading method sets `AutoDetectChangesEnabled` to false on the
 * shared context, and that setting stays in force for later calls on the same context.
 */
using AutoMapper;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Entities.UpdateObjects;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using EntityFramework.Extensions;
using Solrifen.DAL.Interfaces;
using Solrifen.Extensions;

namespace Solrifen.DAL.Repositories
{
    public class SnRepository : IRepository<sn>
    {
        /// <summary>
        /// Context shared by every method; staged changes here are written only when the context is
        /// saved by its owner.
        /// </summary>
        private SolrifenContext db;
        private IMapper mapper;

        /// <summary>
        /// Keeps the given context and builds a mapper from `SnUpdateObject` to `sn`. The mapper
        /// never copies the ignored members: the batch link and its id, the row id, the serial, the
        /// date and the listed warehouse links.
        /// </summary>
        public SnRepository(SolrifenContext context)
        {
            db = context;
            mapper = new MapperConfiguration(cfg => cfg.CreateMap<SnUpdateObject, sn>()
                .Ignore(record => record.batch)
                .Ignore(record => record.id)
                .Ignore(record => record.batch_id)
                .Ignore(record => record.serial)
                .Ignore(record => record.warehouse_shipment_id)
                .Ignore(record => record.warehouse_move_destruction)
                .Ignore(record => record.warehouse_destruction)
                .Ignore(record => record.warehouse_return)
                .Ignore(record => record.date)
                ).CreateMapper();
        }

        /// <summary>
        /// Stages many rows at once with change detection turned off, which avoids a detect pass
        /// per added entity. The cast needs the sequence to actually be an `IEnumerable&lt;sn&gt;`;
        /// any other element type throws `InvalidCastException` before anything is added.
        /// </summary>
        public void AddRange(IEnumerable<object> lst)
        {
            db.Configuration.AutoDetectChangesEnabled = false;
            db.sn.AddRange((IEnumerable<sn>)lst);
        }

        /// <summary>
        /// Stages one new row; nothing reaches the database until the context is saved.
        /// </summary>
        public void Create(sn item)
        {
            db.sn.Add(item);
        }

        /// <summary>
        /// Looks the row up by key, from the context cache first and then the database. It stages
        /// its removal only if the row exists, so an unknown id is silently ignored.
        /// </summary>
        public void Delete(int id)
        {
            sn item = db.sn.Find(id);
            if (item != null)
            {
                db.sn.Remove(item);
            }
        }

        /// <summary>
        /// Loads every row whose `batch_id` equals the argument and stages their removal. A batch
        /// with no rows stages nothing.
        /// </summary>
        public void DeleteRange(int parrent)
        {
            db.sn.RemoveRange(db.sn.Where(x => x.batch_id == parrent));
        }

        /// <summary>
        /// Turns a filter into a query using only the first criterion that is set, in the order of
        /// the branches below. Later criteria are ignored unless the chosen `FilterBy` method folds
        /// them in itself. For example, a filter with both `batch_id` and `serial` goes to
        /// `FilterByBatchId`, which then also uses `serial`. A null filter returns the incoming
        /// query unchanged, so every row matches.
        /// </summary>
        private IQueryable<sn> ApplyFilter(IQueryable<sn> query, SnFilter f)
        {
            if (f != null)
            {
                // An empty `batch_id_list` counts as unset, so the check falls through to
                // `batch_id`.
                if (f.batch_id_list != null && f.batch_id_list.Count > 0)
                {
                    // Each `FilterBy` method starts again from `db.sn`, so its result replaces the
                    // incoming query rather than narrowing it.
                    query = FilterByBatchIdList(f);
                }
                else if (f.batch_id.HasValue)
                {
                    query = FilterByBatchId(f);
                }
                else if (f.parent_id.HasValue && f.parent_type.HasValue)
                {
                    query = FilterByParentId(f);
                }
                else if (!string.IsNullOrEmpty(f.serial))
                {
                    query = FilterBySerial(f);
                }
                else if (!string.IsNullOrEmpty(f.batch_serial))
                {
                    query = FilterByBatchSerial(f);
                }
                else if (!string.IsNullOrEmpty(f.date))
                {
                    query = FilterByDate(f);
                }
                else if (f.status.HasValue)
                {
                    query = FilterByStatus(f);
                }
                else if (!string.IsNullOrEmpty(f.product_gtin))
                {
                    query = FilterByGtin(f);
                }
                else if (!string.IsNullOrEmpty(f.product_name))
                {
                    query = FilterByProductName(f);
                }
                else if (f.warehouse_samples_id.HasValue)
                {
                    query = FilterByControlId(f);
                }
                else if (f.id_list != null && f.id_list.Any())
                {
                    query = FilterByIdList(f);
                }
                else if (f.warehouse_shipment_id.HasValue)
                {
                    query = FilterByShipmentId(f);
                }
                else if (f.warehouse_withdrawal_id.HasValue)
                {
                    query = FilterByWithdrawalId(f);
                }
                else if (f.warehouse_move_destruction_id.HasValue)
                {
                    query = FilterByMoveDestructionId(f);
                }
                else if (f.warehouse_destruction_id.HasValue)
                {
                    query = FilterByDestructionId(f);
                }
                else if (f.warehouse_return_id.HasValue)
                {
                    query = FilterByReturnId(f);
                }
                else if (f.parent_id_list != null && f.parent_id_list.Count > 0)
                {
                    query = FilterByParenIdList(f);
                }
                else if (!f.get_all_if_not_filtered)
                {
                    query = Enumerable.Empty<sn>().AsQueryable();
                }
            }
            return query;
        }

        private IQueryable<sn> FilterByParenIdList(SnFilter f)
        {
            // Rows without a parent are excluded first, so `parent_id.Value` is only read where a
            // value exists.
            return db.sn.Where(s => s.parent_id != null && f.parent_id_list.Contains(s.parent_id.Value));
        }

        private IQueryable<sn> FilterByShipmentId(SnFilter f)
        {
            return db.sn.Where(s => s.warehouse_shipment_id == f.warehouse_shipment_id);
        }

        private IQueryable<sn> FilterByWithdrawalId(SnFilter f)
        {
            return db.sn.Where(s => s.warehouse_withdrawal_id == f.warehouse_withdrawal_id);
        }

        private IQueryable<sn> FilterByMoveDestructionId(SnFilter f)
        {
            return db.sn.Where(s => s.warehouse_move_destruction_id == f.warehouse_move_destruction_id);
        }

        private IQueryable<sn> FilterByDestructionId(SnFilter f)
        {
            return db.sn.Where(s => s.warehouse_destruction_id == f.warehouse_destruction_id);
        }

        private IQueryable<sn> FilterByReturnId(SnFilter f)
        {
            return db.sn.Where(s => s.warehouse_return_id == f.warehouse_return_id);
        }

        private IQueryable<sn> FilterByIdList(SnFilter f)
        {
            return db.sn.Where(s => f.id_list.Contains(s.id));
        }

        private IQueryable<sn> FilterByControlId(SnFilter f)
        {
            return db.sn.Where(s => s.warehouse_samples_id == f.warehouse_samples_id);
        }

        /// <summary>
        /// `Contains` on the product name is a substring match run in the database, reached through
        /// the row's batch and its production.
        /// </summary>
        private IQueryable<sn> FilterByProductName(SnFilter f)
        {
            return db.sn.Where(s => s.batch.production.product_name.Contains(f.product_name));
        }

        private IQueryable<sn> FilterByGtin(SnFilter f)
        {
            return db.sn.Where(s => s.batch.production.product_gtin.Contains(f.product_gtin));
        }

        /// <summary>
        /// Status comes before GTIN and name in `ApplyFilter`, so a GTIN or, failing that, a
        /// product name given with a status is applied here as an extra substring condition.
        /// </summary>
        private IQueryable<sn> FilterByStatus(SnFilter f)
        {
            IQueryable<sn> q;
            if (!string.IsNullOrEmpty(f.product_gtin))
            {
                q = db.sn.Where(s => s.status == f.status.Value && s.batch.production.product_gtin.Contains(f.product_gtin));
            }
            else if (!string.IsNullOrEmpty(f.product_name))
            {
                q = db.sn.Where(s => s.status == f.status.Value && s.batch.production.product_name.Contains(f.product_name));
            }
            else
            {
                q = db.sn.Where(s => s.status == f.status.Value);
            }
            return q;
        }

        /// <summary>
        /// Matches rows whose batch was created on the given calendar day. Year, month and day are
        /// compared separately, so the time of day is ignored.
        /// </summary>
        private IQueryable<sn> FilterByDate(SnFilter f)
        {
            DateTime date = DateTime.MinValue;
            // The date must be in `yyyy-MM-dd` form. If parsing fails, `date` is left at
            // `DateTime.MinValue`, and only batches created on that day would match.
            DateTime.TryParseExact(f.date, "yyyy-MM-dd", null, DateTimeStyles.None, out date);
            IQueryable<sn> q;
            // Date comes before status, GTIN and name in `ApplyFilter`, so those are combined
            // here. GTIN is tried before product name, and at most one of the two is applied.
            if (f.status.HasValue)
            {
                if (!string.IsNullOrEmpty(f.product_gtin))
                {
                    q = db.sn.Where(s => s.batch.create_date.Year == date.Year &&
                            s.batch.create_date.Month == date.Month &&
                            s.batch.create_date.Day == date.Day &&
                            s.status == f.status.Value &&
                            s.batch.production.product_gtin.Contains(f.product_gtin));
                }
                else if (!string.IsNullOrEmpty(f.product_name))
                {
                    q = db.sn.Where(s => s.batch.create_date.Year == date.Year &&
                            s.batch.create_date.Month == date.Month &&
                            s.batch.create_date.Day == date.Day &&
                            s.status == f.status.Value &&
                            s.batch.production.product_name.Contains(f.product_name));
                }
                else
                {
                    q = db.sn.Where(s => s.batch.create_date.Year == date.Year &&
                            s.batch.create_date.Month == date.Month &&
                            s.batch.create_date.Day == date.Day &&
                            s.status == f.status.Value);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(f.product_gtin))
                {
                    q = db.sn.Where(s => s.batch.create_date.Year == date.Year &&
                            s.batch.create_date.Month == date.Month &&
                            s.batch.create_date.Day == date.Day &&
                            s.batch.production.product_gtin.Contains(f.product_gtin));
                }
                else if (!string.IsNullOrEmpty(f.product_name))
                {
                    q = db.sn.Where(s => s.batch.create_date.Year == date.Year &&
                            s.batch.create_date.Month == date.Month &&
                            s.batch.create_date.Day == date.Day &&
                            s.batch.production.product_name.Contains(f.product_name));
                }
                else
                {
                    q = db.sn.Where(s => s.batch.create_date.Year == date.Year &&
                            s.batch.create_date.Month == date.Month &&
                            s.batch.create_date.Day == date.Day);
                }
            }
            return q;
        }

        /// <summary>
        /// Matches a substring of the batch serial, narrowed to one status when the filter carries
        /// one.
        /// </summary>
        private IQueryable<sn> FilterByBatchSerial(SnFilter f)
        {
            IQueryable<sn> q;
            if (f.status.HasValue)
            {
                q = db.sn.Where(s => s.batch.batch_serial.Contains(f.batch_serial) && s.status == f.status.Value);
            }
            else
            {
                q = db.sn.Where(s => s.batch.batch_serial.Contains(f.batch_serial));
            }
            return q;
        }

        /// <summary>
        /// `serial_strict` chooses an exact match; otherwise any row whose serial contains the
        /// given text matches.
        /// </summary>
        private IQueryable<sn> FilterBySerial(SnFilter f)
        {
            IQueryable<sn> q;
            if (f.serial_strict)
            {
                q = db.sn.Where(s => s.serial == f.serial);
            }
            else
            {
                q = db.sn.Where(s => s.serial.Contains(f.serial));
            }
            return q;
        }

        private IQueryable<sn> FilterByParentId(SnFilter f)
        {
            // `parent_type` is compared as an integer on both sides, so the row value and the
            // filter value must share the same numbering.
            return db.sn.Where(s => s.parent_id == f.parent_id.Value && (int?)s.parent_type == (int)f.parent_type.Value);
        }

        /// <summary>
        /// Refines a batch match by serial first, then by single `status`, then by `status_list`.
        /// `status_list` is used only with a strict serial or when neither serial nor `status` is
        /// given. A non-strict serial ignores any status criteria.
        /// </summary>
        private IQueryable<sn> FilterByBatchId(SnFilter f)
        {
            IQueryable<sn> q;
            if (!string.IsNullOrEmpty(f.serial))
            {
                if (f.serial_strict)
                {
                    if (f.status_list != null && f.status_list.Count > 0)
                    {
                        // `status_list` holds statuses as integers, so the row status is cast to
                        // `int` before the membership test.
                        q = db.sn.Where(s => s.batch_id == f.batch_id.Value && s.serial == f.serial && f.status_list.Contains((int)s.status));
                    }
                    else
                    {
                        q = db.sn.Where(s => s.batch_id == f.batch_id.Value && s.serial == f.serial);
                    }
                }
                else
                {
                    q = db.sn.Where(s => s.batch_id == f.batch_id.Value && s.serial.Contains(f.serial));
                }
            }
            else if (f.status.HasValue)
            {
                q = db.sn.Where(s => s.batch.batch_id == f.batch_id.Value && s.status == f.status.Value);
            }
            else if (f.status_list != null && f.status_list.Count > 0)
            {
                q = db.sn.Where(s => s.batch_id == f.batch_id.Value && f.status_list.Contains((int)s.status));
            }
            else
            {
                q = db.sn.Where(s => s.batch.batch_id == f.batch_id.Value);
            }
            return q;
        }

        /// <summary>
        /// Matches rows from any listed batch, optionally narrowed by serial, exactly or as a
        /// substring according to `serial_strict`.
        /// </summary>
        private IQueryable<sn> FilterByBatchIdList(SnFilter f)
        {
            IQueryable<sn> q;
            if (!string.IsNullOrEmpty(f.serial))
            {
                if (f.serial_strict)
                {
                    q = db.sn.Where(s => s.serial == f.serial && f.batch_id_list.Contains(s.batch_id));
                }
                else
                {
                    q = db.sn.Where(s => s.serial.Contains(f.serial) && f.batch_id_list.Contains(s.batch_id));
                }
            }
            else
            {
                q = db.sn.Where(s => f.batch_id_list.Contains(s.batch_id));
            }
            return q;
        }

        /// <summary>
        /// Applies the first sort flag that is set, ascending or descending by `direction_asc`,
        /// then skips `skip` rows and takes `pageSize`. LINQ to Entities only supports `Skip` on
        /// ordered input, so every branch orders before paging. The caller must supply both values,
        /// since `.Value` is read without a check. `f` must not be null, because its flags are read
        /// directly.
        /// </summary>
        private IQueryable<sn> ApplySortOrder(IQueryable<sn> query, SnFilter f, int? skip, int? pageSize)
        {
            IQueryable<sn> q = query;
            if (f.sort_by_date)
            {
                if (f.direction_asc)
                {
                    q = query.OrderBy(p => p.batch.create_date).Skip(skip.Value).Take(pageSize.Value);
                }
                else
                {
                    q = query.OrderByDescending(p => p.batch.create_date).Skip(skip.Value).Take(pageSize.Value);
                }
            }
            else if (f.sort_by_product_name)
            {
                if (f.direction_asc)
                {
                    q = query.OrderBy(p => p.batch.production.product_name).Skip(skip.Value).Take(pageSize.Value);
                }
                else
                {
                    q = query.OrderByDescending(p => p.batch.production.product_name).Skip(skip.Value).Take(pageSize.Value);
                }
            }
            else if (f.sort_by_product_gtin)
            {
                if (f.direction_asc)
                {
                    q = query.OrderBy(p => p.batch.production.product_gtin).Skip(skip.Value).Take(pageSize.Value);
                }
                else
                {
                    q = query.OrderByDescending(p => p.batch.production.product_gtin).Skip(skip.Value).Take(pageSize.Value);
                }
            }
            else if (f.sort_by_serial)
            {
                if (f.direction_asc)
                {
                    q = query.OrderBy(p => p.serial).Skip(skip.Value).Take(pageSize.Value);
                }
                else
                {
                    q = query.OrderByDescending(p => p.serial).Skip(skip.Value).Take(pageSize.Value);
                }
            }
            else if (f.sort_by_status)
            {
                if (f.direction_asc)
                {
                    q = query.OrderBy(p => p.status).Skip(skip.Value).Take(pageSize.Value);
                }
                else
                {
                    q = query.OrderByDescending(p => p.status).Skip(skip.Value).Take(pageSize.Value);
                }
            }
            else if (f.sort_by_batch)
            {
                if (f.direction_asc)
                {
                    q = query.OrderBy(p => p.batch.batch_serial).Skip(skip.Value).Take(pageSize.Value);
                }
                else
                {
                    q = query.OrderByDescending(p => p.batch.batch_serial).Skip(skip.Value).Take(pageSize.Value);
                }
            }
            else
            {
                // If no sort flag is set, the page is taken in id order, of the statuses listed if
                // any are.
                if (f.status_list != null && f.status_list.Count() > 0)
                    query = query.Where(s => f.status_list.Contains((int)s.status));
                // Ordering by id gives the fallback page a stable order, so consecutive pages
                // neither repeat nor drop rows.
                q = query.OrderBy(p => p.id).Skip(skip.Value).Take(pageSize.Value);
            }
            return q;
        }

        /// <summary>
        /// Returns one page of matching rows and, through `count`, the total number of matches
        /// before paging. The total lets callers work out the page count.
        /// </summary>
        public IEnumerable<sn> Find(IFilter filter, out long count, int? skip = null, int? pageSize = null)
        {
            db.Configuration.AutoDetectChangesEnabled = false;

            IQueryable<sn> query = db.sn;
            SnFilter f = filter as SnFilter;
            query = ApplyFilter(query, f);

            // The total is taken from the filtered query before sorting and paging, so it covers
            // all pages. The fallback `status_list` restriction applied in `ApplySortOrder` is not
            // part of this total.
            count = query.Count();

            // A missing, zero or negative page size becomes 10.
            if (!pageSize.HasValue || pageSize.Value <= 0)
            {
                pageSize = 10;
            }
            // Paging starts over from row 0 when all matches fit on one page, or when no positive
            // skip is given. For example, with 25 matches, page size 10 and skip 20, the skip is
            // kept and 5 rows return. With 8 matches and the same skip, it becomes 0 and all 8
            // return.
            if (count <= pageSize || !skip.HasValue || skip.Value <= 0)
            {
                skip = 0;
            }
            query = ApplySortOrder(query, f, skip, pageSize);
            return query.ToList();
        }

        /// <summary>
        /// Returns every row matched by the filter, with no sorting or paging. A filter that is not
        /// an `SnFilter` becomes null through `as`, so all rows are returned.
        /// </summary>
        public IEnumerable<sn> Find(IFilter filter)
        {
            db.Configuration.AutoDetectChangesEnabled = false;

            IQueryable<sn> query = db.sn;
            SnFilter f = filter as SnFilter;
            query = ApplyFilter(query, f);
            return query.ToList();
        }

        /// <summary>
        /// Key lookup that checks the context cache before the database; it returns null when no
        /// row has that id.
        /// </summary>
        public sn Get(int id)
        {
            return db.sn.Find(id);
        }

        /// <summary>
        /// Returns the set itself rather than a list, so each enumeration runs a new query against
        /// the database.
        /// </summary>
        public IEnumerable<sn> GetAll()
        {
            db.Configuration.AutoDetectChangesEnabled = false;
            return db.sn;
        }

        /// <summary>
        /// With no filter, counts the whole table. A filter that is not an `SnFilter` also turns
        /// into null and counts every row.
        /// </summary>
        public long Count(IFilter filter = null)
        {
            db.Configuration.AutoDetectChangesEnabled = false;

            IQueryable<sn> query = db.sn;

            if (filter != null)
            {
                query = ApplyFilter(query, filter as SnFilter);
            }
            return query.Count();
        }


        /// <summary>
        /// Deletes in the database, without loading the rows, every row of one batch in one status.
        /// Both `batch_id` and `status` must be set, or nothing is deleted. The statement runs
        /// immediately and is not part of the context's pending changes, so entities already
        /// tracked by the context are not updated.
        /// </summary>
        public void Delete(IFilter filter)
        {
            SnFilter f = filter as SnFilter;

            if (f.batch_id.HasValue && f.status.HasValue)
            {
                db.sn.Where(sn => sn.batch_id == f.batch_id.Value && sn.status == f.status.Value).Delete();
            }
        }

        /// <summary>
        /// Picks one update path from the first filter field that is set, in the order below; the
        /// remaining fields are ignored. `serial` is tested against null only, so an empty string
        /// still selects the serial path. Each path changes rows in the database directly and only
        /// when the update object carries the values that path writes; otherwise nothing happens.
        /// </summary>
        public void Update(IFilter filter, IUpdateObject uo)
        {
            SnFilter f = filter as SnFilter;
            SnUpdateObject snUo = uo as SnUpdateObject;

            if (f.serial != null) UpdateBySerial(f, snUo);
            else if (f.batch_id.HasValue) UpdateByBatchId(f, snUo);
            else if (f.parent_id.HasValue) UpdateByParent(f, snUo);
            else if (f.id.HasValue) UpdateById(f, snUo);
            else if (f.id_list != null && f.id_list.Any()) UpdateByIdList(f, snUo);
            else if (f.warehouse_shipment_id.HasValue) UpdateByShipmentId(f, snUo);
            else if (f.warehouse_withdrawal_id.HasValue) UpdateByWithdrawalId(f, snUo);
            else if (f.warehouse_samples_id.HasValue) UpdateBySamplesId(f, snUo);
            else if (f.warehouse_move_destruction_id.HasValue) UpdateByMoveDestructionId(f, snUo);
            else if (f.warehouse_destruction_id.HasValue) UpdateByDestructionId(f, snUo);
            else if (f.warehouse_return_id.HasValue) UpdateByReturnId(f, snUo);
        }

        /// <summary>
        /// Rows already linked to the filter's samples id are relinked to the update object's
        /// samples id. The status is also set when the update object carries one.
        /// </summary>
        private void UpdateBySamplesId(SnFilter f, SnUpdateObject snUo)
        {
            if (snUo.warehouse_samples_id.HasValue)
            {
                if (snUo.status.HasValue)
                {
                    db.sn.Where(x => x.warehouse_samples_id == f.warehouse_samples_id).Update(x => new sn() { warehouse_samples_id = snUo.warehouse_samples_id, status = snUo.status.Value });
                }
                else
                {
                    db.sn.Where(x => x.warehouse_samples_id == f.warehouse_samples_id).Update(x => new sn() { warehouse_samples_id = snUo.warehouse_samples_id });
                }
            }
        }

        /// <summary>
        /// Same pattern as `UpdateBySamplesId` for the move-destruction link.
        /// </summary>
        private void UpdateByMoveDestructionId(SnFilter f, SnUpdateObject snUo)
        {
            if (snUo.warehouse_move_destruction_id.HasValue)
            {
                if (snUo.status.HasValue)
                {
                    db.sn.Where(x => x.warehouse_move_destruction_id == f.warehouse_move_destruction_id).Update(x => new sn() { warehouse_move_destruction_id = snUo.warehouse_move_destruction_id, status = snUo.status.Value });
                }
                else
                {
                    db.sn.Where(x => x.warehouse_move_destruction_id == f.warehouse_move_destruction_id).Update(x => new sn() { warehouse_move_destruction_id = snUo.warehouse_move_destruction_id });
                }
            }
        }

        /// <summary>
        /// Same pattern as `UpdateBySamplesId` for the destruction link.
        /// </summary>
        private void UpdateByDestructionId(SnFilter f, SnUpdateObject snUo)
        {
            if (snUo.warehouse_destruction_id.HasValue)
            {
                if (snUo.status.HasValue)
                {
                    db.sn.Where(x => x.warehouse_destruction_id == f.warehouse_destruction_id).Update(x => new sn() { warehouse_destruction_id = snUo.warehouse_destruction_id, status = snUo.status.Value });
                }
                else
                {
                    db.sn.Where(x => x.warehouse_destruction_id == f.warehouse_destruction_id).Update(x => new sn() { warehouse_destruction_id = snUo.warehouse_destruction_id });
                }
            }
        }

        /// <summary>
        /// Same pattern as `UpdateBySamplesId` for the return link.
        /// </summary>
        private void UpdateByReturnId(SnFilter f, SnUpdateObject snUo)
        {
            if (snUo.warehouse_return_id.HasValue)
            {
                if (snUo.status.HasValue)
                {
                    db.sn.Where(x => x.warehouse_return_id == f.warehouse_return_id).Update(x => new sn() { warehouse_return_id = snUo.warehouse_return_id, status = snUo.status.Value });
                }
                else
                {
                    db.sn.Where(x => x.warehouse_return_id == f.warehouse_return_id).Update(x => new sn() { warehouse_return_id = snUo.warehouse_return_id });
                }
            }
        }

        /// <summary>
        /// Same pattern as `UpdateBySamplesId` for the withdrawal link.
        /// </summary>
        private void UpdateByWithdrawalId(SnFilter f, SnUpdateObject snUo)
        {
            if (snUo.warehouse_withdrawal_id.HasValue)
            {
                if (snUo.status.HasValue)
                {
                    db.sn.Where(x => x.warehouse_withdrawal_id == f.warehouse_withdrawal_id).Update(x => new sn() { warehouse_withdrawal_id = snUo.warehouse_withdrawal_id, status = snUo.status.Value });
                }
                else
                {
                    db.sn.Where(x => x.warehouse_withdrawal_id == f.warehouse_withdrawal_id).Update(x => new sn() { warehouse_withdrawal_id = snUo.warehouse_withdrawal_id });
                }
            }
        }

        /// <summary>
        /// Same pattern as `UpdateBySamplesId` for the shipment link.
        /// </summary>
        private void UpdateByShipmentId(SnFilter f, SnUpdateObject snUo)
        {
            if (snUo.warehouse_shipment_id.HasValue)
            {
                if (snUo.status.HasValue)
                {
                    db.sn.Where(x => x.warehouse_shipment_id == f.warehouse_shipment_id).Update(x => new sn() { warehouse_shipment_id = snUo.warehouse_shipment_id, status = snUo.status.Value });
                }
                else
                {
                    db.sn.Where(x => x.warehouse_shipment_id == f.warehouse_shipment_id).Update(x => new sn() { warehouse_shipment_id = snUo.warehouse_shipment_id });
                }
            }
        }

        /// <summary>
        /// Writes one warehouse link to every listed row, taken from the first value the update
        /// object carries: shipment, withdrawal, move destruction, destruction, then return. For
        /// example, with both shipment and return ids set, only the shipment link is written. A
        /// samples id is not considered on this path. The status is written alongside when present.
        /// </summary>
        private void UpdateByIdList(SnFilter f, SnUpdateObject snUo)
        {
            if (snUo.warehouse_shipment_id.HasValue)
            {
                if (snUo.status.HasValue)
                {
                    db.sn.Where(x => f.id_list.Contains(x.id)).Update(x => new sn() { warehouse_shipment_id = snUo.warehouse_shipment_id, status = snUo.status.Value });
                }
                else
                {
                    db.sn.Where(x => f.id_list.Contains(x.id)).Update(x => new sn() { warehouse_shipment_id = snUo.warehouse_shipment_id });
                }
            }
            else if (snUo.warehouse_withdrawal_id.HasValue)
            {
                if (snUo.status.HasValue)
                {
                    db.sn.Where(x => f.id_list.Contains(x.id)).Update(x => new sn() { warehouse_withdrawal_id = snUo.warehouse_withdrawal_id, status = snUo.status.Value });
                }
                else
                {
                    db.sn.Where(x => f.id_list.Contains(x.id)).Update(x => new sn() { warehouse_withdrawal_id = snUo.warehouse_withdrawal_id });
                }
            }
            else if (snUo.warehouse_move_destruction_id.HasValue)
            {
                if (snUo.status.HasValue)
                {
                    db.sn.Where(x => f.id_list.Contains(x.id)).Update(x => new sn() { warehouse_move_destruction_id = snUo.warehouse_move_destruction_id, status = snUo.status.Value });
                }
                else
                {
                    db.sn.Where(x => f.id_list.Contains(x.id)).Update(x => new sn() { warehouse_move_destruction_id = snUo.warehouse_move_destruction_id });
                }
            }
            else if (snUo.warehouse_destruction_id.HasValue)
            {
                if (snUo.status.HasValue)
                {
                    db.sn.Where(x => f.id_list.Contains(x.id)).Update(x => new sn() { warehouse_destruction_id = snUo.warehouse_destruction_id, status = snUo.status.Value });
                }
                else
                {
                    db.sn.Where(x => f.id_list.Contains(x.id)).Update(x => new sn() { warehouse_destruction_id = snUo.warehouse_destruction_id });
                }
            }
            else if (snUo.warehouse_return_id.HasValue)
            {
                if (snUo.status.HasValue)
                {
                    db.sn.Where(x => f.id_list.Contains(x.id)).Update(x => new sn() { warehouse_return_id = snUo.warehouse_return_id, status = snUo.status.Value });
                }
                else
                {
                    db.sn.Where(x => f.id_list.Contains(x.id)).Update(x => new sn() { warehouse_return_id = snUo.warehouse_return_id });
                }
            }
        }

        /// <summary>
        /// Only the status can be changed for a single id; without a status in the update object,
        /// nothing happens.
        /// </summary>
        private void UpdateById(SnFilter f, SnUpdateObject snUo)
        {
            if (snUo.status.HasValue)
            {
                db.sn.Where(sn => sn.id == f.id.Value).Update(sn => new sn() { status = snUo.status.Value });
            }
        }

        /// <summary>
        /// Requires a status. The parent id and type are copied from the update object as they are,
        /// so a null there clears the row's parent link.
        /// </summary>
        private void UpdateByParent(SnFilter f, SnUpdateObject snUo)
        {
            if (snUo.status.HasValue)
            {
                db.sn.Where(sn => sn.parent_id == f.parent_id).Update(sn => new sn() { status = snUo.status.Value, parent_id = snUo.parent_id, parent_type = snUo.parent_type });
            }
        }

        /// <summary>
        /// With both status and shelf date set, one statement writes both and the method returns,
        /// which keeps the later branches from running a second update. Otherwise it writes
        /// whichever of the two is set, shelf date first. For example, a status with no shelf date
        /// reaches the last branch.
        /// </summary>
        private void UpdateByBatchId(SnFilter f, SnUpdateObject snUo)
        {
            if (snUo.status.HasValue)
            {
                if (snUo.product_shelf_date.HasValue)
                {
                    db.sn.Where(sn => sn.batch_id == f.batch_id).Update(sn => new sn() { status = snUo.status.Value, product_shelf_date = snUo.product_shelf_date });
                    return;
                }
            }
            if (snUo.product_shelf_date.HasValue)
            {
                db.sn.Where(sn => sn.batch_id == f.batch_id).Update(sn => new sn() { product_shelf_date = snUo.product_shelf_date });
            }
            else if (snUo.status.HasValue)
            {
                db.sn.Where(sn => sn.batch_id == f.batch_id).Update(sn => new sn() { status = snUo.status.Value });
            }
        }

        /// <summary>
        /// Same status and shelf-date rules as `UpdateByBatchId`, applied to rows whose serial
        /// equals the filter's exactly.
        /// </summary>
        private void UpdateBySerial(SnFilter f, SnUpdateObject snUo)
        {
            if (snUo.status.HasValue)
            {
                if (snUo.product_shelf_date.HasValue)
                {
                    db.sn.Where(sn => sn.serial == f.serial).Update(sn => new sn() { status = snUo.status.Value, product_shelf_date = snUo.product_shelf_date });
                    return;
                }
            }
            if (snUo.product_shelf_date.HasValue)
            {
                db.sn.Where(sn => sn.serial == f.serial).Update(sn => new sn() { product_shelf_date = snUo.product_shelf_date });
            }
            else if (snUo.status.HasValue)
            {
                db.sn.Where(sn => sn.serial == f.serial).Update(sn => new sn() { status = snUo.status.Value });
            }
        }

        /// <summary>
        /// Marks the entity Modified, attaching it if it is not yet tracked. Every mapped property
        /// is then written when the context is saved, not just the changed ones.
        /// </summary>
        public void Update(sn item)
        {
            db.Entry(item).State = EntityState.Modified;
        }
    }
}
