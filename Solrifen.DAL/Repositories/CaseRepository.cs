/*
 * Reads and writes case rows through the Entity Framework context given to it. Every query goes
 * through ApplyFilter, which picks one filter method from the first criterion set on a CaseFilter.
 * The plain Find then materializes the result, while the paged Find first counts it and passes it
 * through ApplySortOrder for ordering, skipping and taking. Create, Delete by id and Update of one
 * item only stage changes in the shared context, which take effect when that context is saved. The
 * filter-based Update and Delete run set-based statements through EntityFramework.Extensions at
 * once. Several methods switch off automatic change detection on the shared context, and nothing
 * here switches it back on.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using AutoMapper;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Entities.UpdateObjects;
using Solrifen.DAL.Interfaces;
using Solrifen.Extensions;
using EntityFramework.Extensions;


namespace Solrifen.DAL.Repositories
{
    /// <summary>
    /// Keeps no per-query state. Every filter method starts again from db.@case, so one instance
    /// can serve repeated calls on the same context.
    /// </summary>
    class CaseRepository : IRepository<@case>
    {
        /// <summary>
        /// Context shared with the caller. This class never saves or disposes of it, so whoever
        /// owns the context decides when staged changes reach the database.
        /// </summary>
        SolrifenContext db;
		/// <summary>
		/// Mapper from CaseUpdateObject to case, built once per repository instance in the
		/// constructor.
		/// </summary>
		IMapper mapper;

		public CaseRepository(SolrifenContext context)
        {
            db = context;

			// Maps CaseUpdateObject onto case while leaving out the keys, links to other entities,
			// serial, size, child counts and create_date. Only the remaining same-named columns
			// would be taken from an update object.
			var config = new MapperConfiguration(cfg =>
			{
				cfg.CreateMap<CaseUpdateObject, @case>()
				.Ignore(record => record.batch)
				.Ignore(record => record.parent_id)
				.Ignore(record => record.batch_id)
				.Ignore(record => record.serial)
				.Ignore(record => record.id)
				.Ignore(record => record.production_id)
				.Ignore(record => record.child_amount)
				.Ignore(record => record.child_type)
                .Ignore(record => record.production)
                .Ignore(record => record.size)
                .Ignore(record => record.warehouse_shipment_id)
                .Ignore(record => record.warehouse_shipment)
                .Ignore(record => record.warehouse_move_destruction)
                .Ignore(record => record.warehouse_destruction)
                .Ignore(record => record.warehouse_return)
                .Ignore(record => record.create_date)
				;
			});
			// Throws when the repository is constructed if any member of case is neither matched
			// by a source member nor ignored. A new column on case therefore needs a matching
			// update property or another Ignore, or every construction fails.
			config.AssertConfigurationIsValid();
			mapper = config.CreateMapper();
		}

		/// <summary>
		/// Stages every element for insertion in one call. Nothing is written until the context is
		/// saved.
		/// </summary>
		public void AddRange(IEnumerable<object> lst)
		{
            // Switched off so that adding many rows does not trigger a scan of tracked entities.
            // It stays off on this context for any later work, because nothing here restores it.
            db.Configuration.AutoDetectChangesEnabled = false;

            // The sequence itself must be an IEnumerable of case, such as a List of case. The cast
            // is checked at runtime and throws InvalidCastException for a list typed as object,
            // even if every element is a case.
            db.@case.AddRange((IEnumerable<@case>)lst);
		}

        /// <summary>
        /// Only stages the insert. The row and any database-generated id appear after the context
        /// is saved.
        /// </summary>
        public void Create(@case item)
        {
            db.@case.Add(item);
        }

        public void Delete(int id)
        {
            // Find returns an entity already tracked by the context without a query, and otherwise
            // loads it from the database.
            @case order = db.@case.Find(id);
            // An unknown id is silently ignored. The removal itself is only staged until the
            // context is saved.
            if (order != null)
                db.@case.Remove(order);
        }

        public void DeleteRange(int parrent)
        {
            // Removing by parent is not offered by this repository, and every call throws
            // NotSupportedException.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns one page of filtered cases and reports through count how many rows matched
        /// before paging.
        /// </summary>
        public IEnumerable<@case> Find(
            IFilter filter,
            out long count,
            int? skip = null,
            int? pageSize = null)
        {
			
						db.Configuration.AutoDetectChangesEnabled = false;
			
			IQueryable<@case> query = db.@case;
			// The filter must be a CaseFilter. With any other type the cast yields null, and the
			// property reads in ApplyFilter throw NullReferenceException.
			var f = filter as CaseFilter;

            query = ApplyFilter(query, f);						

			// Runs as its own COUNT query over the filtered set, so count is the total across all
			// pages, not the size of the returned page.
			count = query.Count();

			// A missing, zero or negative page size becomes 10. For example, pageSize -5 gives
			// pages of 10 rows.
			pageSize = (pageSize != null && pageSize > 0) ? pageSize : 10;
			// Skip is kept only when it is positive and more rows match than fit on one page.
			// Otherwise it is reset to 0. With count 8, pageSize 10 and skip 20, skip becomes 0
			// and all 8 rows return. With count 25, pageSize 10 and skip 30, skip stays 30 and the
			// page is empty.
			skip = (skip != null && skip > 0) && count > pageSize ? skip : 0;

			// Skip and Take are applied after ordering, because Entity Framework requires an
			// ordered query before Skip. With no sort flag set, the page is taken in id order.
			query = ApplySortOrder(query, f, skip, pageSize);

			// Materializing here runs the query while the context is still available. The caller
			// receives a list, not a deferred query.
			return query.ToList();
        }

        /// <summary>
        /// Uses only the first criterion found, in the order written, and ignores the rest except
        /// where a filter method combines them. With both batch_id and parent_id set, only batch_id
        /// counts. The incoming query survives only when no criterion is set and
        /// get_all_if_not_filtered is true, in which case every case is returned.
        /// </summary>
        private IQueryable<@case> ApplyFilter(IQueryable<@case> query, CaseFilter f)
        {
			if (f.batch_id_list != null && f.batch_id_list.Count() > 0) {
                query = FilterByBatchIdList(f);
            }
            else if (f.batch_id != null) {
                query = FilterByBatchId(f);
			}
			else if (f.parent_id != null) {
                query = FilterByPalletId(f);
            }
            else if (!string.IsNullOrEmpty(f.serial)) {
                query = FilterBySerial(f);
            }
            else if (!string.IsNullOrEmpty(f.batch_serial)) {
                query = FilterByBatchSerial(f);
            }
            else if (!string.IsNullOrEmpty(f.date)) {
                query = FilterByDate(f);
            }
            else if (f.status != null) {
                query = FilterByStatus(f);
            }
            else if (!string.IsNullOrEmpty(f.product_gtin)) {
                query = FilterByGtin(f);
            }
            else if (!string.IsNullOrEmpty(f.product_name)) {
                query = FilterByProductName(f);
            }
            else if (f.status_list != null && f.status_list.Count() > 0) {
                query = FilterByStatusList(f);
            }
            else if (f.id_list != null && f.id_list.Count() > 0) {
                query = FilterByIdList(f);
            }
            else if (f.warehouse_shipment_id != null) {
                query = FilterByShipmentId(f);
            }
            else if (f.warehouse_withdrawal_id != null) {
                query = FilterByWithdrawalId(f);
            }
            else if (f.warehouse_move_destruction_id != null) {
                query = FilterByMoveDestructionId(f);
            }
            else if (f.warehouse_destruction_id != null) {
                query = FilterByDestructionId(f);
            }
            else if (f.warehouse_return_id != null) {
                query = FilterByReturnId(f);
            }
            else if (f.parent_id_list != null && f.parent_id_list.Count() > 0) {
                query = FilterByPalletIdList(f);
            }
            else if (!f.get_all_if_not_filtered) {
                // With no criterion and without get_all_if_not_filtered, the result is an empty
                // in-memory query. Count gives 0 and nothing is sent to the database for the rows.
                query = Enumerable.Empty<@case>().AsQueryable();
            }

            return query;
        }

        private IQueryable<@case> FilterByPalletIdList(CaseFilter f)
        {
            // The null check keeps cases without a parent out before the nullable value is
            // unwrapped. Contains on the local list becomes an IN clause in SQL.
            return db.@case.Where(s => s.parent_id != null && f.parent_id_list.Contains(s.parent_id.Value));
        }

        private IQueryable<@case> FilterByShipmentId(CaseFilter f)
        {
            return db.@case.Where(s => s.warehouse_shipment_id == f.warehouse_shipment_id);
        }

        private IQueryable<@case> FilterByWithdrawalId(CaseFilter f)
        {
            return db.@case.Where(s => s.warehouse_withdrawal_id == f.warehouse_withdrawal_id);
        }

        private IQueryable<@case> FilterByMoveDestructionId(CaseFilter f)
        {
            return db.@case.Where(s => s.warehouse_move_destruction_id == f.warehouse_move_destruction_id);
        }

        private IQueryable<@case> FilterByDestructionId(CaseFilter f)
        {
            return db.@case.Where(s => s.warehouse_destruction_id == f.warehouse_destruction_id);
        }

        private IQueryable<@case> FilterByReturnId(CaseFilter f)
        {
            return db.@case.Where(s => s.warehouse_return_id == f.warehouse_return_id);
        }

        private IQueryable<@case> FilterByIdList(CaseFilter f)
        {
            // An id that occurs twice in id_list still yields its case only once, because the list
            // is turned into an IN clause.
            return db.@case.Where(s => f.id_list.Contains(s.id));
        }

        private IQueryable<@case> FilterByStatusList(CaseFilter f)
        {
            return db.@case.Where(s => f.status_list.Contains(s.status));
        }

        private IQueryable<@case> FilterByProductName(CaseFilter f)
        {
            // Contains on a string becomes a SQL LIKE substring match. For example, "milk" matches
            // a product named "Semi milk 1L".
            return db.@case.Where(s => s.batch.production.product_name.Contains(f.product_name));
        }

        private IQueryable<@case> FilterByGtin(CaseFilter f)
        {
            return db.@case.Where(s => s.batch.production.product_gtin.Contains(f.product_gtin));
        }

        /// <summary>
        /// A status match can be narrowed by GTIN or, when no GTIN is given, by product name. The
        /// GTIN wins when both are set. By the order in ApplyFilter, this runs only when no date,
        /// serial or batch criterion is set.
        /// </summary>
        private IQueryable<@case> FilterByStatus(CaseFilter f)
        {
            IQueryable<@case> q;
            if (!string.IsNullOrEmpty(f.product_gtin))
            {
                q = db.@case.Where(s => s.status == f.status && s.batch.production.product_gtin.Contains(f.product_gtin));
            }
            else if (!string.IsNullOrEmpty(f.product_name))
            {
                q = db.@case.Where(s => s.status == f.status && s.batch.production.product_name.Contains(f.product_name));
            }
            else
            {
                q = db.@case.Where(s => s.status == f.status);
            }
            return q;
        }

        private IQueryable<@case> FilterByDate(CaseFilter f)
        {
            var date = DateTime.MinValue;
            // A date that is not exactly yyyy-MM-dd, such as "2/3/2020", fails to parse, and date
            // stays DateTime.MinValue. Only batches created on 1 January of year 1 would then
            // match.
            DateTime.TryParseExact(f.date, "yyyy-MM-dd", null, DateTimeStyles.None, out date);

            IQueryable<@case> q;
            // Status, then GTIN or product name, can narrow the day match, with GTIN preferred
            // over name as in FilterByStatus.
            if (f.status != null)
            {
                if (!string.IsNullOrEmpty(f.product_gtin))
                {
                    // Year, month and day are compared separately so that any time of day on the
                    // batch's create_date still matches the whole calendar day.
                    q = db.@case.Where(s =>
                       s.batch.create_date.Year == date.Year &&
                       s.batch.create_date.Month == date.Month &&
                       s.batch.create_date.Day == date.Day &&
                       s.status == f.status &&
                       s.batch.production.product_gtin.Contains(f.product_gtin));
                }
                else if (!string.IsNullOrEmpty(f.product_name))
                {
                    q = db.@case.Where(s =>
                       s.batch.create_date.Year == date.Year &&
                       s.batch.create_date.Month == date.Month &&
                       s.batch.create_date.Day == date.Day &&
                       s.status == f.status &&
                       s.batch.production.product_name.Contains(f.product_name));
                }
                else
                {
                    q = db.@case.Where(s =>
                       s.batch.create_date.Year == date.Year &&
                       s.batch.create_date.Month == date.Month &&
                       s.batch.create_date.Day == date.Day &&
                       s.status == f.status);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(f.product_gtin))
                {
                    q = db.@case.Where(s =>
                       s.batch.create_date.Year == date.Year &&
                       s.batch.create_date.Month == date.Month &&
                       s.batch.create_date.Day == date.Day &&
                       s.batch.production.product_gtin.Contains(f.product_gtin));
                }
                else if (!string.IsNullOrEmpty(f.product_name))
                {
                    q = db.@case.Where(s =>
                       s.batch.create_date.Year == date.Year &&
                       s.batch.create_date.Month == date.Month &&
                       s.batch.create_date.Day == date.Day &&
                       s.batch.production.product_name.Contains(f.product_name));
                }
                else
                {
                    q = db.@case.Where(s =>
                       s.batch.create_date.Year == date.Year &&
                       s.batch.create_date.Month == date.Month &&
                       s.batch.create_date.Day == date.Day);
                }
            }
            return q;
        }

        private IQueryable<@case> FilterByBatchSerial(CaseFilter f)
        {
            IQueryable<@case> q;
            // Matches part of the batch serial and, when a status is given, requires that status
            // as well.
            if (f.status != null)
            {
                q = db.@case.Where(s => s.batch.batch_serial.Contains(f.batch_serial) && s.status == f.status);
            }
            else
            {
                q = db.@case.Where(s => s.batch.batch_serial.Contains(f.batch_serial));
            }
            return q;
        }

        private IQueryable<@case> FilterBySerial(CaseFilter f)
        {
            IQueryable<@case> q;
            // serial_strict asks for an exact match. Otherwise any case whose serial contains the
            // text matches, so "12" finds both "A12" and "120".
            if (f.serial_strict)
            {
                q = db.@case.Where(s => s.serial == f.serial);
            }
            else
            {
                q = db.@case.Where(s => s.serial.Contains(f.serial));
            }
            return q;
        }

        private IQueryable<@case> FilterByPalletId(CaseFilter f)
        {
            // Matches cases whose parent is exactly the given id. Cases without a parent never
            // match.
            return db.@case.Where(s => s.parent_id == f.parent_id.Value);
        }

        private IQueryable<@case> FilterByBatchId(CaseFilter f)
        {
            IQueryable<@case> q;

            // A serial within the batch takes precedence over any status criterion. A single
            // status is preferred over status_list when no serial is given.
            if (!string.IsNullOrEmpty(f.serial))
            {
                if(f.serial_strict)
                {
                    // Only the exact-serial path also honours status_list. The single status is
                    // not checked on either serial path.
                    if (f.status_list != null && f.status_list.Count() > 0)
                    {
                        q = db.@case.Where(s => s.batch_id == f.batch_id && s.serial == f.serial && f.status_list.Contains(s.status));
                    }
                    else
                    {
                        q = db.@case.Where(s => s.batch_id == f.batch_id && s.serial == f.serial);
                    }
                }
                else
                {
                    // The partial-serial match ignores both status and status_list.
                    q = db.@case.Where(s => s.batch_id == f.batch_id && s.serial.Contains(f.serial));
                }
            }
            else if (f.status != null)
            {
                q = db.@case.Where(s => s.batch.batch_id == f.batch_id && s.status == f.status.Value);
            }
            else if (f.status_list != null && f.status_list.Count() > 0)
            {
                q = db.@case.Where(s => s.batch_id == f.batch_id.Value && f.status_list.Contains(s.status));
            }
            else
            {
                q = db.@case.Where(s => s.batch.batch_id == f.batch_id.Value);
            }

            return q;
        }

        private IQueryable<@case> FilterByBatchIdList(CaseFilter f)
        {
            IQueryable<@case> q;

            // Narrows the batch list by exact or partial serial. Status criteria are not applied
            // here.
            if (!string.IsNullOrEmpty(f.serial))
            {
                if (f.serial_strict)
                {
                    q = db.@case.Where(s => s.serial == f.serial && f.batch_id_list.Contains(s.batch_id));
                }
                else
                {
                    q = db.@case.Where(s => s.serial.Contains(f.serial) && f.batch_id_list.Contains(s.batch_id));
                }
            }
            else
            {
                q = db.@case.Where(s => f.batch_id_list.Contains(s.batch_id));
            }
            return q;
        }

        /// <summary>
        /// Applies only the first sort flag that is set, in the order written. direction_asc picks
        /// ascending and otherwise descending. Skip and Take always follow the ordering, and skip
        /// and pageSize must already be non-null, as the paged Find guarantees.
        /// </summary>
        private IQueryable<@case> ApplySortOrder(IQueryable<@case> query, CaseFilter f, int? skip, int? pageSize)
        {
            var q = query;
            if (f.sort_by_date)
            {
                if (f.direction_asc)
                {
                    // Ordering through batch.create_date adds a join to the batch table. Cases
                    // from the same batch share a date and may appear in any order among
                    // themselves.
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
            else if (f.sort_by_child_amount)
            {
                if (f.direction_asc)
                {
                    q = query.OrderBy(p => p.child_amount).Skip(skip.Value).Take(pageSize.Value);
                }
                else
                {
                    q = query.OrderByDescending(p => p.child_amount).Skip(skip.Value).Take(pageSize.Value);
                }
            }
            else
            {
                // Without a sort flag the page is taken by ascending id, and direction_asc is not
                // consulted.
                q = query.OrderBy(p => p.id).Skip(skip.Value).Take(pageSize.Value);
            }

            return q;
        }

        /// <summary>
        /// Returns every case the filter selects, with no paging and no guaranteed order. The
        /// filter must be a CaseFilter for the same reason as in the paged Find.
        /// </summary>
        public IEnumerable<@case> Find(IFilter filter)
        {
						db.Configuration.AutoDetectChangesEnabled = false;
			
			IQueryable<@case> query = db.@case;
			var f = filter as CaseFilter;

            query = ApplyFilter(query, f);						

			return query.ToList();
        }

        /// <summary>
        /// Goes through the context's Find, so an instance already tracked in this context is
        /// returned without a query. An unknown id gives null.
        /// </summary>
        public @case Get(int id)
        {
            return db.@case.Find(id);
        }

        /// <summary>
        /// Returns the set itself rather than a list. Each enumeration runs a new query against the
        /// database, and it needs the context still to be open.
        /// </summary>
        public IEnumerable<@case> GetAll()
        {
            return db.@case;
        }

        /// <summary>
        /// A null filter counts every case. A non-null filter follows ApplyFilter, so an unmatched
        /// filter without get_all_if_not_filtered counts 0.
        /// </summary>
        public long Count(IFilter filter = null)
        {
						db.Configuration.AutoDetectChangesEnabled = false;
			
			IQueryable<@case> query = db.@case;

            if (filter != null)
            {
                query = ApplyFilter(query, filter as CaseFilter);
            }

            return query.Count();
        }

        /// <summary>
        /// Picks one set-based update from the first filter key that is set, in an order that
        /// differs from ApplyFilter. When none of these keys is set, nothing changes. These
        /// statements run at once against the database through EntityFramework.Extensions instead
        /// of being staged. Entities already loaded into the context keep their old values.
        /// </summary>
        public void Update(IFilter filter, IUpdateObject uo)
        {
            // Both casts must succeed. A null from either cast makes the selected update method
            // throw NullReferenceException.
            var f = filter as CaseFilter;
            var snUo = uo as CaseUpdateObject;

            if (f.batch_id != null)
            {
                UpdateByBatchId(f, snUo);
            }
            else if (f.parent_id != null)
            {
                UpdateByParentId(f, snUo);
            }
            else if (f.id_list != null && f.id_list.Any())
            {
                UpdateByIdList(f, snUo);
            }
            else if (f.warehouse_shipment_id != null)
            {
                UpdateByShipmentId(f, snUo);
            }
            else if (f.warehouse_withdrawal_id != null)
            {
                UpdateByWithdrawalId(f, snUo);
            }
            else if (f.warehouse_move_destruction_id != null)
            {
                UpdateByMoveDestruction(f, snUo);
            }
            else if (f.warehouse_destruction_id != null)
            {
                UpdateByDestruction(f, snUo);
            }
            else if (f.warehouse_return_id != null)
            {
                UpdateByReturnId(f, snUo);
            }
        }

        /// <summary>
        /// Changes anything only when the update object carries a move-destruction id. That id, and
        /// the status when one is given, is written to every case currently holding the filter's
        /// move-destruction id.
        /// </summary>
        private void UpdateByMoveDestruction(CaseFilter f, CaseUpdateObject snUo)
        {
            if (snUo.warehouse_move_destruction_id != null)
            {
                if (snUo.status != null)
                {
                    db.@case.Where(x => x.warehouse_move_destruction_id == f.warehouse_move_destruction_id)
                    .Update(x => new @case
                    {
                        warehouse_move_destruction_id = snUo.warehouse_move_destruction_id,
                        status = snUo.status.Value
                    });
                }
                else
                {
                    db.@case.Where(x => x.warehouse_move_destruction_id == f.warehouse_move_destruction_id)
                          .Update(x => new @case
                          {
                              warehouse_move_destruction_id = snUo.warehouse_move_destruction_id,
                          });
                }
            }
        }

        /// <summary>
        /// Same pattern for destruction. Without a destruction id on the update object, no row is
        /// touched, even if a status is given.
        /// </summary>
        private void UpdateByDestruction(CaseFilter f, CaseUpdateObject snUo)
        {
            if (snUo.warehouse_destruction_id != null)
            {
                if (snUo.status != null)
                {
                    db.@case.Where(x => x.warehouse_destruction_id == f.warehouse_destruction_id)
                       .Update(x => new @case
                       {
                           warehouse_destruction_id = snUo.warehouse_destruction_id,
                           status = snUo.status.Value
                       });

                }
                else
                {
                    db.@case.Where(x => x.warehouse_destruction_id == f.warehouse_destruction_id)
                     .Update(x => new @case
                     {
                         warehouse_destruction_id = snUo.warehouse_destruction_id
                     });
                }
            }
        }

        /// <summary>
        /// Same pattern for withdrawal. Rows are selected by the filter's withdrawal id and given
        /// the update object's withdrawal id and optional status.
        /// </summary>
        private void UpdateByWithdrawalId(CaseFilter f, CaseUpdateObject snUo)
        {
            if (snUo.warehouse_withdrawal_id != null)
            {
                if (snUo.status != null)
                {
                    db.@case.Where(x => x.warehouse_withdrawal_id == f.warehouse_withdrawal_id)
                    .Update(x => new @case
                    {
                        warehouse_withdrawal_id = snUo.warehouse_withdrawal_id,
                        status = snUo.status.Value
                    });
                }
                else
                {
                    db.@case.Where(x => x.warehouse_withdrawal_id == f.warehouse_withdrawal_id)
                      .Update(x => new @case
                      {
                          warehouse_withdrawal_id = snUo.warehouse_withdrawal_id
                      });
                }
            }
        }

        /// <summary>
        /// Same pattern for shipment. Giving the same shipment id in filter and update object with
        /// a status only changes the status of that shipment's cases.
        /// </summary>
        private void UpdateByShipmentId(CaseFilter f, CaseUpdateObject snUo)
        {
            if (snUo.warehouse_shipment_id != null)
            {
                if (snUo.status != null)
                {
                    db.@case.Where(x => x.warehouse_shipment_id == f.warehouse_shipment_id)
                   .Update(x => new @case
                   {
                       warehouse_shipment_id = snUo.warehouse_shipment_id,
                       status = snUo.status.Value
                   });
                }
                else
                {
                    db.@case.Where(x => x.warehouse_shipment_id == f.warehouse_shipment_id)
                        .Update(x => new @case
                        {
                            warehouse_shipment_id = snUo.warehouse_shipment_id
                        });
                }
            }
        }

        /// <summary>
        /// Same pattern for returns. Rows are chosen by the filter's return id.
        /// </summary>
        private void UpdateByReturnId(CaseFilter f, CaseUpdateObject snUo)
        {
            if (snUo.warehouse_return_id != null)
            {
                if (snUo.status != null)
                {
                    db.@case.Where(x => x.warehouse_return_id == f.warehouse_return_id)
                    .Update(x => new @case
                    {
                        warehouse_return_id = snUo.warehouse_return_id,
                        status = snUo.status.Value
                    });
                }
                else
                {
                    db.@case.Where(x => x.warehouse_return_id == f.warehouse_return_id)
                        .Update(x => new @case
                        {
                            warehouse_return_id = snUo.warehouse_return_id
                        });
                }
            }
        }

        /// <summary>
        /// Links the listed cases to one warehouse document. The first id set on the update object
        /// is used, checked in the order shipment, withdrawal, move destruction, return, and the
        /// status is set with it when given. With none of these ids set, nothing is updated.
        /// </summary>
        private void UpdateByIdList(CaseFilter f, CaseUpdateObject snUo)
        {
            if (snUo.warehouse_shipment_id != null)
            {
                if (snUo.status != null)
                {
                    db.@case.Where(x => f.id_list.Contains(x.id))
                      .Update(x => new @case
                      {
                          warehouse_shipment_id = snUo.warehouse_shipment_id,
                          status = snUo.status.Value
                      });
                }
                else
                {
                    db.@case.Where(x => f.id_list.Contains(x.id))
                        .Update(x => new @case
                        {
                            warehouse_shipment_id = snUo.warehouse_shipment_id,
                        });
                }
            }
            else if (snUo.warehouse_withdrawal_id != null)
            {
                if (snUo.status != null)
                {
                    db.@case.Where(x => f.id_list.Contains(x.id))
                      .Update(x => new @case
                      {
                          warehouse_withdrawal_id = snUo.warehouse_withdrawal_id,
                          status = snUo.status.Value
                      });
                }
                else
                {
                    db.@case.Where(x => f.id_list.Contains(x.id))
                        .Update(x => new @case
                        {
                            warehouse_withdrawal_id = snUo.warehouse_withdrawal_id,
                        });
                }
            }
            else if (snUo.warehouse_move_destruction_id != null)
            {
                if (snUo.status != null)
                {
                    db.@case.Where(x => f.id_list.Contains(x.id))
                      .Update(x => new @case
                      {
                          warehouse_move_destruction_id = snUo.warehouse_move_destruction_id,
                          status = snUo.status.Value
                      });
                }
                else
                {
                    db.@case.Where(x => f.id_list.Contains(x.id))
                     .Update(x => new @case
                     {
                         warehouse_move_destruction_id = snUo.warehouse_move_destruction_id,
                     });
                }
            }
            else if (snUo.warehouse_return_id != null)
            {
                if (snUo.status != null)
                {
                    db.@case.Where(x => f.id_list.Contains(x.id))
                       .Update(x => new @case
                       {
                           warehouse_return_id = snUo.warehouse_return_id,
                           status = snUo.status.Value
                       });
                }
                else
                {
                    db.@case.Where(x => f.id_list.Contains(x.id))
                     .Update(x => new @case
                     {
                         warehouse_return_id = snUo.warehouse_return_id,
                     });

                }
            }
        }

        /// <summary>
        /// Requires a status on the update object, because status.Value throws
        /// InvalidOperationException when it is null. parent_id is copied exactly as given and
        /// moves every child of the old parent at once.
        /// </summary>
        private void UpdateByParentId(CaseFilter f, CaseUpdateObject snUo)
        {
            db.@case.Where(x => x.parent_id == f.parent_id)
                .Update(x => new @case {
                    status = snUo.status.Value,
                    parent_id = snUo.parent_id
                });
        }

        /// <summary>
        /// Sets the status of every case in the batch and needs the update object's status to be
        /// non-null. No other column from the update object is used.
        /// </summary>
        private void UpdateByBatchId(CaseFilter f, CaseUpdateObject snUo)
        {
            db.@case.Where(x => x.batch_id == f.batch_id.Value)
                .Update(x => new @case { status = snUo.status.Value });
        }

        public void Update(@case item)
        {
            // Setting the state attaches a detached instance and marks every column as modified.
            // The whole row is written when the context is saved, including properties the caller
            // did not change.
            db.Entry(item).State = EntityState.Modified;
        }

        /// <summary>
        /// Deletes at once through EntityFramework.Extensions, and only when both batch_id and
        /// status are set. The deletion covers just the cases of that batch in that status. Any
        /// other filter deletes nothing.
        /// </summary>
        public void Delete(IFilter filter)
        {
            var f = filter as CaseFilter;

            if (f.batch_id != null)
            {
                if (f.status != null)
                {
                    db.@case.Where(sn => sn.batch_id == f.batch_id && sn.status == f.status)
                        .Delete();
                }
            }
        }
    }
}
