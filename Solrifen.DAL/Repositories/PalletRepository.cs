/*
 * Stores, reads, counts, bulk-updates and bulk-deletes pallet rows through one Entity Framework
 * context that is passed in and shared by every method. Reads pass a PalletFilter to ApplyFilter,
 * which picks the single highest-priority criterion that is set and builds the query from it. The
 * paged Find then counts the matches, sorts them and takes one page. Create, AddRange, Delete by
 * id and Update of one pallet only stage changes in the context. The filter-based Update and
 * Delete use the batch extensions from EntityFramework.Extensions, which send their statement to
 * the database at the moment they are called.
 */
using AutoMapper;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Entities.UpdateObjects;
using Solrifen.DAL.Interfaces;
using EntityFramework.Extensions;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using Solrifen.Extensions;

namespace Solrifen.DAL.Repositories
{
    /// <summary>
    /// Класс репозитория паллет, реализующий интерфейс IRepository
    /// </summary>
    public class PalletRepository : IRepository<pallet>
    {
        /// <summary>
        /// AutoMapper mapper from PalletUpdateObject to pallet, built once in the constructor.
        /// </summary>
        private IMapper mapper;
        /// <summary>
        /// Context shared by all methods; staged changes reach the database only when it saves,
        /// while the bulk Update and Delete calls run at once.
        /// </summary>
        private SolrifenContext db;

        /// <summary>
        /// Конструктор репозитория паллет
        /// </summary>
        public PalletRepository(SolrifenContext context)
        {
            db = context;
            // The configuration is built per repository instance, so each new PalletRepository
            // pays for building and checking the map again.
            var config = new MapperConfiguration(cfg =>
            {
                // Members passed to Ignore are left out of the map, so only the remaining pallet
                // members, such as status and the withdrawal id, are expected to come from
                // PalletUpdateObject.
                cfg.CreateMap<PalletUpdateObject, pallet>()
                    .Ignore(record => record.batch)
                    .Ignore(record => record.id)
                    .Ignore(record => record.batch_id)
                    .Ignore(record => record.serial)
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
                    .Ignore(record => record.create_date);
            });
            // AutoMapper throws here if any pallet member is neither ignored nor matched by a
            // source member, so adding a column to pallet without a matching property or Ignore
            // entry breaks construction.
            config.AssertConfigurationIsValid();
            mapper = config.CreateMapper();
        }

        /// <summary>
        /// Добавляет список паллет в базу данных
        /// </summary>
        public void AddRange(IEnumerable<object> lst)
        {
            // Switching off automatic change detection speeds up adding many entities; it is not
            // restored here, so it stays off on the shared context after this call.
            db.Configuration.AutoDetectChangesEnabled = false;
            // The cast needs the runtime object to be an IEnumerable<pallet>; a List<object>
            // holding pallets throws InvalidCastException.
            db.pallet.AddRange((IEnumerable<pallet>)lst);
        }

        /// <summary>
        /// Добавляет экземпляр паллеты в базу данных
        /// </summary>
        public void Create(pallet item)
        {
            // Only marks the pallet as Added; its id and row appear after the context saves.
            db.pallet.Add(item);
        }

        /// <summary>
        /// Удаляет паллету по идентификатору
        /// </summary>
        public void Delete(int id)
        {
            // Find checks entities already tracked by the context before querying the database,
            // and returns null when no row has this id.
            pallet admin = db.pallet.Find(id);
            // An unknown id is a silent no-op rather than an error.
            if (admin != null)
            {
                // Marks the pallet as Deleted; the row is removed when the context saves.
                db.pallet.Remove(admin);
            }
        }

        public void DeleteRange(int parrent)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Возвращает экземпляр паллеты по идентификатору
        /// </summary>
        public pallet Get(int id)
        {
            // Returns null when no pallet has this id.
            return db.pallet.Find(id);
        }

        /// <summary>
        /// Возвращает список всех паллет
        /// </summary>
        public IEnumerable<pallet> GetAll()
        {
            // Returns the DbSet itself, so nothing is loaded here; each enumeration by the caller
            // runs a fresh query over every pallet.
            return db.pallet;
        }

        /// <summary>
        /// Returns how many pallets match the filter, with a null filter counting every row; a
        /// non-null filter must be a PalletFilter, since any other type becomes null after the as
        /// cast and ApplyFilter then throws.
        /// </summary>
        public long Count(IFilter filter = null)
        {
            // Change detection is switched off for the query and restored afterwards.
            var autoDetect = db.Configuration.AutoDetectChangesEnabled;
            db.Configuration.AutoDetectChangesEnabled = false;
            IQueryable<pallet> query = db.pallet;
            if (filter != null)
                query = ApplyFilter(query, (filter as PalletFilter));
            var count = query.Count();
            db.Configuration.AutoDetectChangesEnabled = autoDetect;
            return count;
        }

        /// <summary>
        /// Bulk-updates pallets chosen by exactly one filter criterion, checked in the order batch
        /// id, id list, shipment, withdrawal, move destruction, destruction, return. For example, a
        /// filter with batch_id 5 and id_list {1, 2} updates the whole of batch 5 and ignores the
        /// list. When no criterion is set, nothing is written. Both arguments must be the concrete
        /// Pallet types, because the as casts give null otherwise.
        /// </summary>
        public void Update(IFilter filter, IUpdateObject uo)
        {
            var f = filter as PalletFilter;
            var ruo = uo as PalletUpdateObject;

            if (f.batch_id.HasValue)
                UpdateByBatchId(f, ruo);
            else if (f.id_list != null && f.id_list.Any())
                UpdateByIdList(f, ruo);
            else if (f.warehouse_shipment_id.HasValue)
                UpdateByShipmentId(f, ruo);
            else if (f.warehouse_withdrawal_id.HasValue)
                UpdateByWithdrawalId(f, ruo);
            else if (f.warehouse_move_destruction_id.HasValue)
                UpdateByMoveDestructionId(f, ruo);
            else if (f.warehouse_destruction_id.HasValue)
                UpdateByDestructionId(f, ruo);
            else if (f.warehouse_return_id.HasValue)
                UpdateByReturnId(f, ruo);
        }

        /// <summary>
        /// Nothing happens unless the update object carries a withdrawal id; status is written only
        /// when it has a value. For example, filter withdrawal 7 with update withdrawal 9 and
        /// status 2 moves every pallet of withdrawal 7 to withdrawal 9 with status 2.
        /// </summary>
        private void UpdateByWithdrawalId(PalletFilter f, PalletUpdateObject snUo)
        {
            if (snUo.warehouse_withdrawal_id.HasValue)
                if (snUo.status.HasValue)
                    db.pallet
                        .Where(x => x.warehouse_withdrawal_id == f.warehouse_withdrawal_id)
                        .Update(x => new pallet()
                        {
                            warehouse_withdrawal_id = snUo.warehouse_withdrawal_id,
                            status = snUo.status.Value
                        });
                else
                    db
                        .pallet
                        .Where(x => x.warehouse_withdrawal_id == f.warehouse_withdrawal_id)
                        .Update(x => new pallet() { warehouse_withdrawal_id = snUo.warehouse_withdrawal_id });
        }

        /// <summary>
        /// Same pattern as UpdateByWithdrawalId for the move-destruction link: no update without a
        /// new move-destruction id, and status is included only when set.
        /// </summary>
        private void UpdateByMoveDestructionId(PalletFilter f, PalletUpdateObject snUo)
        {
            if (snUo.warehouse_move_destruction_id.HasValue)
                if (snUo.status.HasValue)
                    db.pallet
                        .Where(x => x.warehouse_move_destruction_id == f.warehouse_move_destruction_id)
                        .Update(x => new pallet()
                        {
                            warehouse_move_destruction_id = snUo.warehouse_move_destruction_id,
                            status = snUo.status.Value
                        });
                else
                    db
                        .pallet
                        .Where(x => x.warehouse_move_destruction_id == f.warehouse_move_destruction_id)
                        .Update(x => new pallet() { warehouse_move_destruction_id = snUo.warehouse_move_destruction_id });
        }

        /// <summary>
        /// Same pattern for the destruction link; passing the same destruction id as the filter,
        /// with a status, only changes the status of that destruction's pallets.
        /// </summary>
        private void UpdateByDestructionId(PalletFilter f, PalletUpdateObject snUo)
        {
            if (snUo.warehouse_destruction_id.HasValue)
                if (snUo.status.HasValue)
                    db.pallet
                        .Where(x => x.warehouse_destruction_id == f.warehouse_destruction_id)
                        .Update(x => new pallet()
                        {
                            warehouse_destruction_id = snUo.warehouse_destruction_id,
                            status = snUo.status.Value
                        });
                else
                    db
                        .pallet
                        .Where(x => x.warehouse_destruction_id == f.warehouse_destruction_id)
                        .Update(x => new pallet() { warehouse_destruction_id = snUo.warehouse_destruction_id });
        }

        /// <summary>
        /// Same pattern for the return link; without a return id in the update object, no statement
        /// is sent.
        /// </summary>
        private void UpdateByReturnId(PalletFilter f, PalletUpdateObject snUo)
        {
            if (snUo.warehouse_return_id.HasValue)
                if (snUo.status.HasValue)
                    db.pallet
                        .Where(x => x.warehouse_return_id == f.warehouse_return_id)
                        .Update(x => new pallet()
                        {
                            warehouse_return_id = snUo.warehouse_return_id,
                            status = snUo.status.Value
                        });
                else
                    db
                        .pallet
                        .Where(x => x.warehouse_return_id == f.warehouse_return_id)
                        .Update(x => new pallet() { warehouse_return_id = snUo.warehouse_return_id });
        }

        /// <summary>
        /// Same pattern for the shipment link; the filter's shipment id selects the rows and the
        /// update object's shipment id is written to them.
        /// </summary>
        private void UpdateByShipmentId(PalletFilter f, PalletUpdateObject snUo)
        {
            if (snUo.warehouse_shipment_id.HasValue)
                if (snUo.status.HasValue)
                    db.pallet
                        .Where(x => x.warehouse_shipment_id == f.warehouse_shipment_id)
                        .Update(x => new pallet()
                        {
                            warehouse_shipment_id = snUo.warehouse_shipment_id,
                            status = snUo.status.Value
                        });
                else
                    db
                        .pallet
                        .Where(x => x.warehouse_shipment_id == f.warehouse_shipment_id)
                        .Update(x => new pallet() { warehouse_shipment_id = snUo.warehouse_shipment_id });
        }
        
        /// <summary>
        /// Selects rows by the filter's id list, which the provider turns into an IN list, and
        /// writes at most one link: the first id present in the update object, in the order
        /// shipment, withdrawal, move destruction, destruction, return. An update object with both
        /// shipment and return ids writes only the shipment id.
        /// </summary>
        private void UpdateByIdList(PalletFilter f, PalletUpdateObject snUo)
        {
            if (snUo.warehouse_shipment_id.HasValue) // pallets inside shipment
                if (snUo.status.HasValue)
                    db.pallet
                        .Where(x => f.id_list.Contains(x.id))
                        .Update(x => new pallet() { warehouse_shipment_id = snUo.warehouse_shipment_id, status = snUo.status.Value });
                else
                    db
                        .pallet
                        .Where(x => f.id_list.Contains(x.id))
                        .Update(x => new pallet() { warehouse_shipment_id = snUo.warehouse_shipment_id });

            else if (snUo.warehouse_withdrawal_id.HasValue) // pallets inside withdrawal
                if (snUo.status.HasValue)
                    db.pallet
                        .Where(x => f.id_list.Contains(x.id))
                        .Update(x => new pallet() { warehouse_withdrawal_id = snUo.warehouse_withdrawal_id, status = snUo.status.Value });
                else
                    db
                        .pallet
                        .Where(x => f.id_list.Contains(x.id))
                        .Update(x => new pallet() { warehouse_withdrawal_id = snUo.warehouse_withdrawal_id });

            else if (snUo.warehouse_move_destruction_id.HasValue) // pallets inside move_destruction
                if (snUo.status.HasValue)
                    db.pallet
                        .Where(x => f.id_list.Contains(x.id))
                        .Update(x => new pallet() { warehouse_move_destruction_id = snUo.warehouse_move_destruction_id, status = snUo.status.Value });
                else
                    db
                        .pallet
                        .Where(x => f.id_list.Contains(x.id))
                        .Update(x => new pallet() { warehouse_move_destruction_id = snUo.warehouse_move_destruction_id });

            else if (snUo.warehouse_destruction_id.HasValue) // pallets inside destruction
                if (snUo.status.HasValue)
                    db.pallet
                        .Where(x => f.id_list.Contains(x.id))
                        .Update(x => new pallet() { warehouse_destruction_id = snUo.warehouse_destruction_id, status = snUo.status.Value });
                else
                    db
                        .pallet
                        .Where(x => f.id_list.Contains(x.id))
                        .Update(x => new pallet() { warehouse_destruction_id = snUo.warehouse_destruction_id });

            else if (snUo.warehouse_return_id.HasValue) // palletes inside return
                if (snUo.status.HasValue)
                    db.pallet
                        .Where(x => f.id_list.Contains(x.id))
                        .Update(x => new pallet() { warehouse_return_id = snUo.warehouse_return_id, status = snUo.status.Value });
                else
                    db
                        .pallet
                        .Where(x => f.id_list.Contains(x.id))
                        .Update(x => new pallet() { warehouse_return_id = snUo.warehouse_return_id });
        }

        /// <summary>
        /// Writes only status to every pallet of the batch; the update object must carry a status,
        /// because reading Value on an empty nullable throws InvalidOperationException.
        /// </summary>
        private void UpdateByBatchId(PalletFilter f, PalletUpdateObject snUo)
        {
            db
                        .pallet
                        .Where(x => x.batch_id == f.batch_id.Value)
                        .Update(x => new pallet() { status = snUo.status.Value });
        }


        /// <summary>
        /// Изменяет данные экземпляра паллеты в базе данных
        /// </summary>
        public void Update(pallet item)
        {
            // Attaches the pallet if it is not tracked and marks every property as modified, so
            // the save writes all columns, including ones the caller did not change.
            db.Entry(item).State = EntityState.Modified;
        }

        /// <summary>
        /// Находит список паллет в базе данных в соответствии по фильтру
        /// </summary>
        public IEnumerable<pallet> Find(IFilter filter, out long count, int? skip = null, int? pageSize = null)
        {
            // Change detection is switched off for the query and restored afterwards; f must be a
            // PalletFilter.
            var autoDetect = db.Configuration.AutoDetectChangesEnabled;
            // Keeping detection off while reading avoids change scans during materialisation.
            db.Configuration.AutoDetectChangesEnabled = false;
            IQueryable<pallet> query = db.pallet;
            // A null or non-PalletFilter argument reaches ApplyFilter as null and throws there.
            PalletFilter f = (filter as PalletFilter);

            query = ApplyFilter(query, f);

            // The out count is the total number of matches before paging, for the caller's page
            // count.
            count = query.Count();
            // A missing or non-positive page size falls back to 10.
            if (pageSize == null || pageSize <= 0)
                pageSize = 10;

            // Skip is reset to 0 when all matches fit on one page or no positive skip is given.
            // For example, with 8 matches, page size 10 and skip 20 the first 8 rows come back
            // instead of an empty page, while with 25 matches and skip 20 the last 5 rows come
            // back.
            if (count <= pageSize || skip == null || skip <= 0)
                skip = 0;

            // Paging happens after sorting; with no sort flag the page is taken in id order.
            query = ApplySortOrder(query, f, skip, pageSize);

            // ToList runs the query here, while change detection is still off.
            var result = query.ToList();
            db.Configuration.AutoDetectChangesEnabled = autoDetect;
            return result;
        }

        /// <summary>
        /// Each FilterBy method builds a new query from db.pallet, so the incoming query is only
        /// returned unchanged when no criterion is set and get_all_if_not_filtered is true. Only
        /// the first criterion that is set, in the order listed, is used. Some branches also read
        /// secondary fields (status, serial, gtin, name), but others drop them: serial "A1" with
        /// status 3 filters by serial alone.
        /// </summary>
        private IQueryable<pallet> ApplyFilter(IQueryable<pallet> query, PalletFilter f)
        {
            if (f.batch_id_list != null && f.batch_id_list.Count > 0)
                query = FilterByBatchIdList(f);
            else if (f.batch_id != null)
                query = FilterByBatchId(f);
            else if (!String.IsNullOrEmpty(f.serial))
                query = FilterBySerial(f);
            else if (!String.IsNullOrEmpty(f.batch_serial))
                query = FilterByBatchSerial(f);
            else if (!String.IsNullOrEmpty(f.date))
                query = FilterByDate(f);
            else if (f.status != null)
                query = FilterByStatus(f);
            else if (!String.IsNullOrEmpty(f.product_gtin))
                query = FilterByGtin(f);
            else if (!String.IsNullOrEmpty(f.product_name))
                query = FilterByProductName(f);
            else if (f.status_list != null && f.status_list.Count > 0)
                query = FilterByStatusList(f);
            else if (f.id_list != null && f.id_list.Count() > 0)
                query = FilterByIsList(f);
            else if (f.warehouse_shipment_id.HasValue)
                query = FilterByShipmentId(f);
            else if (f.warehouse_withdrawal_id.HasValue)
                query = FilterByWithdrawalId(f);
            else if (f.warehouse_move_destruction_id.HasValue)
                query = FilterByMoveDestructionId(f);
            else if (f.warehouse_destruction_id.HasValue)
                query = FilterByDestructionId(f);
            else if (f.warehouse_return_id.HasValue)
                query = FilterByReturnId(f);
            else if (!f.get_all_if_not_filtered)
                query = Enumerable.Empty<pallet>().AsQueryable();
            // The empty case is an in-memory queryable, which Count, the sort and ToList all still
            // accept.
            return query;
        }


        /// <summary>
        /// The filter's shipment id has a value whenever this branch is chosen, so only pallets
        /// linked to that shipment match.
        /// </summary>
        private IQueryable<pallet> FilterByShipmentId(PalletFilter f)
        {
            return db.pallet
                    .Where(s => s.warehouse_shipment_id == f.warehouse_shipment_id);
        }

        /// <summary>
        /// Matches pallets linked to the filter's withdrawal id.
        /// </summary>
        private IQueryable<pallet> FilterByWithdrawalId(PalletFilter f)
        {
            return db.pallet
                .Where(s => s.warehouse_withdrawal_id == f.warehouse_withdrawal_id);
        }

        /// <summary>
        /// Matches pallets linked to the filter's move-destruction id.
        /// </summary>
        private IQueryable<pallet> FilterByMoveDestructionId(PalletFilter f)
        {
            return db.pallet
                .Where(s => s.warehouse_move_destruction_id == f.warehouse_move_destruction_id);
        }

        /// <summary>
        /// Matches pallets linked to the filter's destruction id.
        /// </summary>
        private IQueryable<pallet> FilterByDestructionId(PalletFilter f)
        {
            return db.pallet
                .Where(s => s.warehouse_destruction_id == f.warehouse_destruction_id);
        }

        /// <summary>
        /// Matches pallets linked to the filter's return id.
        /// </summary>
        private IQueryable<pallet> FilterByReturnId(PalletFilter f)
        {
            return db.pallet
                .Where(s => s.warehouse_return_id == f.warehouse_return_id);
        }

        /// <summary>
        /// Contains on the id list is turned into an IN list in SQL; ids that do not exist are
        /// simply not matched.
        /// </summary>
        private IQueryable<pallet> FilterByIsList(PalletFilter f)
        {
            return db.pallet
                .Where(s => f.id_list.Contains(s.id));
        }

        /// <summary>
        /// Matches pallets whose status is any member of the status list.
        /// </summary>
        private IQueryable<pallet> FilterByStatusList(PalletFilter f)
        {
            return db.pallet
                    .Where(s => f.status_list.Contains(s.status));
        }

        /// <summary>
        /// String Contains becomes a substring LIKE match in SQL, reached through the batch and
        /// production navigations, so pallets whose batch has no production do not match.
        /// </summary>
        private IQueryable<pallet> FilterByProductName(PalletFilter f)
        {
            return db.pallet
                    .Where(s => s.batch.production.product_name.Contains(f.product_name));
        }

        /// <summary>
        /// Substring match on the GTIN of the batch's production; a partial GTIN matches every
        /// product containing it.
        /// </summary>
        private IQueryable<pallet> FilterByGtin(PalletFilter f)
        {
            return db.pallet
                    .Where(s => s.batch.production.product_gtin.Contains(f.product_gtin));
        }

        /// <summary>
        /// Status is the main criterion here, narrowed by GTIN when given, otherwise by product
        /// name; when both are given only GTIN is used.
        /// </summary>
        private IQueryable<pallet> FilterByStatus(PalletFilter f)
        {
            IQueryable<pallet> query;
            if (!String.IsNullOrEmpty(f.product_gtin))
                query = db.pallet
                        .Where(s => s.status == f.status && s.batch.production.product_gtin.Contains(f.product_gtin));
            else if (!String.IsNullOrEmpty(f.product_name))
                query = db.pallet
                    .Where(s => s.status == f.status && s.batch.production.product_name.Contains(f.product_name));
            else
                query = db.pallet
                    .Where(s => s.status == f.status);
            return query;
        }

        /// <summary>
        /// Matches pallets whose batch was created on the given calendar day, optionally narrowed
        /// by status and then by GTIN or, failing that, product name.
        /// </summary>
        private IQueryable<pallet> FilterByDate(PalletFilter f)
        {
            var date = DateTime.MinValue;
            // The string must be four-digit year, month and day joined by hyphens; on a parse
            // failure date stays DateTime.MinValue, which matches only batches created on day one
            // of year one.
            DateTime.TryParseExact(f.date, "yyyy-MM-dd", null, DateTimeStyles.None, out date);
            IQueryable<pallet> query;

            if (f.status != null)
            {
                // Comparing year, month and day separately ignores time of day, so any batch
                // created during that day matches.
                if (!String.IsNullOrEmpty(f.product_gtin))
                    query = db.pallet
                                .Where(s => s.batch.create_date.Year == date.Year &&
                            s.batch.create_date.Month == date.Month && s.batch.create_date.Day == date.Day
                            && s.status == f.status && s.batch.production.product_gtin.Contains(f.product_gtin));
                else if (!String.IsNullOrEmpty(f.product_name))
                    query = db.pallet
                                .Where(s => s.batch.create_date.Year == date.Year &&
                            s.batch.create_date.Month == date.Month && s.batch.create_date.Day == date.Day
                            && s.status == f.status && s.batch.production.product_name.Contains(f.product_name));
                else
                    query = db.pallet
                                .Where(s => s.batch.create_date.Year == date.Year &&
                        s.batch.create_date.Month == date.Month && s.batch.create_date.Day == date.Day
                        && s.status == f.status);
            }
            else
            {
                // Same date match without status; GTIN takes precedence over product name.
                if (!String.IsNullOrEmpty(f.product_gtin))
                    query = db.pallet
                                .Where(s => s.batch.create_date.Year == date.Year &&
                            s.batch.create_date.Month == date.Month && s.batch.create_date.Day == date.Day
                            && s.batch.production.product_gtin.Contains(f.product_gtin));
                else if (!String.IsNullOrEmpty(f.product_name))
                    query = db.pallet
                                .Where(s => s.batch.create_date.Year == date.Year &&
                            s.batch.create_date.Month == date.Month && s.batch.create_date.Day == date.Day
                            && s.batch.production.product_name.Contains(f.product_name));
                else
                    query = db.pallet
                                .Where(s => s.batch.create_date.Year == date.Year &&
                        s.batch.create_date.Month == date.Month && s.batch.create_date.Day == date.Day);
            }

            return query;
        }

        private IQueryable<pallet> FilterByBatchSerial(PalletFilter f)
        {
            IQueryable<pallet> query;
            // Substring match on the batch serial, narrowed by status when given.
            if (f.status != null)
                query = db.pallet
                        .Where(s => s.batch.batch_serial.Contains(f.batch_serial) && s.status == f.status);
            else
                query = db.pallet
                        .Where(s => s.batch.batch_serial.Contains(f.batch_serial));
            return query;
        }

        private IQueryable<pallet> FilterBySerial(PalletFilter f)
        {
            IQueryable<pallet> query;
            // serial_strict chooses exact equality; otherwise any serial containing the text
            // matches, so "12" also finds "312" and "1200".
            if (f.serial_strict)
                query = db.pallet
                        .Where(s => s.serial == f.serial);
            else
                query = db.pallet
                        .Where(s => s.serial.Contains(f.serial));
            return query;
        }

        private IQueryable<pallet> FilterByBatchId(PalletFilter f)
        {
            IQueryable<pallet> query;
            // Within one batch, a serial narrows first, then a single status, then a status list;
            // only the first of these that is set is applied.
            if (!String.IsNullOrEmpty(f.serial))
                if (f.serial_strict)
                    query = db.pallet
                        .Where(s => s.batch_id == f.batch_id && s.serial == f.serial);
                else
                    query = db.pallet
                        .Where(s => s.batch_id == f.batch_id && s.serial.Contains(f.serial));
            else if (f.status != null)
                query = db.pallet
                        .Where(s => s.batch.batch_id == f.batch_id && s.status == f.status);
            else if (f.status_list != null && f.status_list.Count > 0)
                query = db.pallet
                         .Where(s => s.batch_id == f.batch_id && f.status_list.Contains(s.status));
            else
                query = db.pallet
                        .Where(s => s.batch.batch_id == f.batch_id);
            return query;
        }

        private IQueryable<pallet> FilterByBatchIdList(PalletFilter f)
        {
            IQueryable<pallet> query;
            // Restricts to the listed batches, narrowed by the serial exactly or as a substring
            // depending on serial_strict.
            if (!String.IsNullOrEmpty(f.serial))
                if (f.serial_strict)
                    query = db.pallet
                    .Where(s => s.serial == f.serial && f.batch_id_list.Contains(s.batch_id));
                else
                    query = db.pallet
                    .Where(s => s.serial.Contains(f.serial) && f.batch_id_list.Contains(s.batch_id));
            else
                query = db.pallet
                    .Where(s => f.batch_id_list.Contains(s.batch_id));
            return query;
        }

        /// <summary>
        /// Orders by the first set sort flag, in the order date, product name, GTIN, serial,
        /// status, batch serial, child amount, then skips and takes one page. direction_asc picks
        /// ascending, otherwise descending. Both skip and pageSize must have values, as the paged
        /// Find makes sure of. Rows with equal sort keys may come back in any order between pages.
        /// </summary>
        private IQueryable<pallet> ApplySortOrder(IQueryable<pallet> query, PalletFilter f, int? skip, int? pageSize)
        {
            IQueryable<pallet> q = query;

            // Sorting by date uses the batch's creation date, not the pallet's own create_date.
            if (f.sort_by_date)
                if (f.direction_asc)
                    q = query.OrderBy(p => p.batch.create_date).Skip(skip.Value).Take(pageSize.Value);
                else
                    q = query.OrderByDescending(p => p.batch.create_date).Skip(skip.Value).Take(pageSize.Value);
            else if (f.sort_by_product_name)
                if (f.direction_asc)
                    q = query.OrderBy(p => p.batch.production.product_name).Skip(skip.Value).Take(pageSize.Value);
                else
                    q = query.OrderByDescending(p => p.batch.production.product_name).Skip(skip.Value).Take(pageSize.Value);
            else if (f.sort_by_product_gtin)
                if (f.direction_asc)
                    q = query.OrderBy(p => p.batch.production.product_gtin).Skip(skip.Value).Take(pageSize.Value);
                else
                    q = query.OrderByDescending(p => p.batch.production.product_gtin).Skip(skip.Value).Take(pageSize.Value);
            else if (f.sort_by_serial)
                if (f.direction_asc)
                    q = query.OrderBy(p => p.serial).Skip(skip.Value).Take(pageSize.Value);
                else
                    q = query.OrderByDescending(p => p.serial).Skip(skip.Value).Take(pageSize.Value);
            else if (f.sort_by_status)
                if (f.direction_asc)
                    q = query.OrderBy(p => p.status).Skip(skip.Value).Take(pageSize.Value);
                else
                    q = query.OrderByDescending(p => p.status).Skip(skip.Value).Take(pageSize.Value);
            else if (f.sort_by_batch)
                if (f.direction_asc)
                    q = query.OrderBy(p => p.batch.batch_serial).Skip(skip.Value).Take(pageSize.Value);
                else
                    q = query.OrderByDescending(p => p.batch.batch_serial).Skip(skip.Value).Take(pageSize.Value);
            else if (f.sort_by_child_amount)
                if (f.direction_asc)
                    q = query.OrderBy(p => p.child_amount).Skip(skip.Value).Take(pageSize.Value);
                else
                    q = query.OrderByDescending(p => p.child_amount).Skip(skip.Value).Take(pageSize.Value);
            else
                q = query.OrderBy(p => p.id).Skip(skip.Value).Take(pageSize.Value);
            return q;
        }

        /// <summary>
        /// Same filtering as the paged Find but returns every match, with no count, sorting or page
        /// limit.
        /// </summary>
        public IEnumerable<pallet> Find(IFilter filter)
        {
            var autoDetect = db.Configuration.AutoDetectChangesEnabled;
            db.Configuration.AutoDetectChangesEnabled = false;
            IQueryable<pallet> query = db.pallet;
            PalletFilter f = (filter as PalletFilter);
            query = ApplyFilter(query, f);

            // The result is loaded in full before change detection is restored.
            var result = query.ToList();
            db.Configuration.AutoDetectChangesEnabled = autoDetect;
            return result;
        }

        /// <summary>
        /// Bulk delete needs both a batch id and a status; with either missing no rows are removed.
        /// For example, batch_id 4 with status 2 deletes every pallet of batch 4 in status 2.
        /// </summary>
        public void Delete(IFilter filter)
        {
            PalletFilter f = (filter as PalletFilter);
            
            if (f.batch_id.HasValue)
                if (f.status.HasValue)                    
                    db.pallet
                        .Where(sn => sn.batch_id == f.batch_id.Value && sn.status == f.status.Value)
                        .Delete();
        }
    }
}
