/*
 * Serves the generic repository calls for wrapper rows of a SolrifenContext through Entity
 * Framework. Find and Count pass the filter through ApplyFilter, which applies only the first
 * criterion that is set, in a fixed priority order; the paged Find then hands the result to
 * ApplySortOrder to sort and take one page. Update(filter, uo) and Delete(filter) run bulk
 * statements from EntityFramework.Extensions that take effect at once. Create, Delete(id) and
 * Update(item) only change tracked state in the shared context, which is written when that context
 * saves. Filters and update objects arrive as interfaces and are cast with as, so an object of
 * another type becomes null and the first member access on it throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using AutoMapper;
using EntityFramework.Extensions;
using Solrifen.Extensions;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Entities.UpdateObjects;
using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
	/// <summary>
	/// Repository for the wrapper entity; every method works on the single context passed to the
	/// constructor.
	/// </summary>
	class WrapperRepository : IRepository<wrapper>
	{
		/// <summary>
		/// Shared by every query and update here, so the AutoDetectChangesEnabled toggles below
		/// affect anything else using this context.
		/// </summary>
		private SolrifenContext db;
		/// <summary>
		/// Built once per repository from the WrapperUpdateObject to wrapper map.
		/// </summary>
		private IMapper mapper;

		public WrapperRepository(SolrifenContext context)
		{
			db = context;

			// Maps WrapperUpdateObject onto wrapper, with keys, navigation properties and
			// production data listed as ignored.
			var config = new MapperConfiguration(cfg => cfg.CreateMap<WrapperUpdateObject, wrapper>()
				.Ignore(record => record.id)
				.Ignore(record => record.serial)
				.Ignore(record => record.batch)
				.Ignore(record => record.batch_id)
				.Ignore(record => record.production_id)
				.Ignore(record => record.child_amount)
				.Ignore(record => record.child_type)
				.Ignore(record => record.create_date)
				.Ignore(record => record.size)		
				.Ignore(record => record.warehouse_shipment_id)
				.Ignore(record => record.warehouse_shipment)
				.Ignore(record => record.warehouse_move_destruction)
				.Ignore(record => record.warehouse_destruction)
				.Ignore(record => record.warehouse_return)
				.Ignore(record => record.production));

			// AssertConfigurationIsValid throws when any wrapper member is left unmapped. A new
			// wrapper property with no counterpart in WrapperUpdateObject must be added to the
			// Ignore chain, or this constructor fails.
			config.AssertConfigurationIsValid();
			mapper = config.CreateMapper();
		}

		#region Interface Members

		/// <summary>
		/// The runtime sequence must itself be an IEnumerable&lt;wrapper&gt;, such as a
		/// List&lt;wrapper&gt;; a List&lt;object&gt; throws InvalidCastException even when every
		/// item is a wrapper.
		/// </summary>
		public void AddRange(IEnumerable<Object> lst)
		{
			// Turned off to skip change detection while many entities are added; the setting stays
			// false on this context after the call.
			db.Configuration.AutoDetectChangesEnabled = false;

			db.wrapper.AddRange((IEnumerable<wrapper>)lst);
		}

		public void Create(wrapper item)
		{
			// Only marks the entity Added; no row exists until the context saves.
			db.wrapper.Add(item);
		}

		public void Delete(int id)
		{
			// Find checks entities already tracked by the context before querying the database; an
			// unknown id returns null and the call does nothing.
			wrapper wrapper = db.wrapper.Find(id);

			if (wrapper != null)
			{
				db.wrapper.Remove(wrapper);
			}
		}

		public void DeleteRange(int parrent)
		{
			// Deleting by parent is not offered through this repository; callers get
			// NotSupportedException.
			throw new NotSupportedException();
		}

		public IEnumerable<wrapper> Find(IFilter filter, out long count, int? skip = null, int? pageSize = null)
		{
			// The caller's setting is saved and restored after the query, so this read does not
			// change it for later work on the shared context.
			var autoDetect = db.Configuration.AutoDetectChangesEnabled;
			db.Configuration.AutoDetectChangesEnabled = false;

			var query = db.wrapper as IQueryable<wrapper>;
			var f = filter as WrapperFilter;

			query = ApplyFilter(query, f);			

			// Counts every row matching the filter before paging, so count is the total for the
			// pager, not the page size.
			count = query.Count();

			// Example: pageSize null or 0 becomes 10.
			if (pageSize == null || pageSize <= 0)
				pageSize = 10;
			// When all matches fit on one page, any skip is reset. With count 7 and pageSize 10,
			// skip 20 becomes 0 and the page holds all 7 rows. With count 45, skip 20 and pageSize
			// 10, rows 21 to 30 are returned.
			if (count <= pageSize || skip == null || skip <= 0)
				skip = 0;

			// Paging happens inside a sort branch, so with no sort flag set the page is taken in id
			// order.
			query = ApplySortOrder(query, f, skip, pageSize);
			
			// ToList runs the query here, while change detection is still off.
			var result = query.ToList();
			db.Configuration.AutoDetectChangesEnabled = autoDetect;
			return result;
		}

		/// <summary>
		/// Only the first set criterion in this chain is used; later ones are ignored unless the
		/// chosen method combines them. Example: batch_id and status set together go to
		/// FilterByBatchId, which adds the status test. Each FilterBy method starts again from
		/// db.wrapper, not from the query passed in.
		/// </summary>
		private IQueryable<wrapper> ApplyFilter(IQueryable<wrapper> query, WrapperFilter f)
		{
			if (f.batch_id_list != null && f.batch_id_list.Count > 0)
			{
				query = FilterByBatchIdList(f);
			}
			else if (f.batch_id != null)
			{
				query = FilterByBatchId(f);
			}
			else if (f.parent_id != null)
			{
				query = FilterByParent(f);
			}
			else if (f.serial != null && f.serial != "")
			{
				query = FilterBySerial(f);
			}
			else if (f.batch_serial != null && f.batch_serial != "")
			{
				query = FilterByBatchSerial(f);
			}
			else if (f.date != null && f.date!="")
			{
				query = FilterByDate(f);
			}
			else if (f.status != null)
			{
				query = FilterByStatus(f);
			}
			else if (f.product_gtin != null && f.product_gtin!="")
			{
				query = FilterByGtin(f);
			}
			else if (f.product_name != null && f.product_name!="")
			{
				query = FilterByProductName(f);
			}
			else if (f.status_list != null && f.status_list.Count > 0)
			{
				query = FilterByStatusList(f);
			}
			else if (f.id_list != null && f.id_list.Count() > 0)
			{
				query = FilterByIdList(f);
			}
			else if (f.warehouse_shipment_id != null)
			{
				query = FilterByShipmentId(f);
			}
			else if (f.warehouse_withdrawal_id != null)
			{
				query = FilterByWithdrawalId(f);
			}
			else if (f.warehouse_move_destruction_id != null)
			{
				query = FilterByMoveDestructionId(f);
			}
			else if (f.warehouse_destruction_id != null)
			{
				query = FilterByDestructionId(f);
			}
			else if (f.warehouse_return_id != null)
			{
				query = FilterByReturnId(f);
			}
			else if (f.parent_id_list != null && f.parent_id_list.Count > 0)
			{
				query = FilterByParentIdList(f);
			}
			else if (!f.get_all_if_not_filtered)
				query = Enumerable.Empty<wrapper>().AsQueryable();
			return query;
		}

		private IQueryable<wrapper> FilterByParentIdList(WrapperFilter f)
		{
			// Rows without a parent are excluded first because the cast to int needs a value; the
			// list becomes an IN test in SQL.
			return db.wrapper.Where(s => s.parent_id != null && f.parent_id_list.Contains((int)s.parent_id));
		}

		private IQueryable<wrapper> FilterByShipmentId(WrapperFilter f)
		{
			return db.wrapper.Where(s => s.warehouse_shipment_id == f.warehouse_shipment_id);
		}

		private IQueryable<wrapper> FilterByWithdrawalId(WrapperFilter f)
		{
			return db.wrapper.Where(s => s.warehouse_withdrawal_id == f.warehouse_withdrawal_id);
		}

		private IQueryable<wrapper> FilterByMoveDestructionId(WrapperFilter f)
		{
			return db.wrapper.Where(s => s.warehouse_move_destruction_id == f.warehouse_move_destruction_id);
		}

		private IQueryable<wrapper> FilterByDestructionId(WrapperFilter f)
		{
			return db.wrapper.Where(s => s.warehouse_destruction_id == f.warehouse_destruction_id);
		}

		private IQueryable<wrapper> FilterByReturnId(WrapperFilter f)
		{
			return db.wrapper.Where(s => s.warehouse_return_id == f.warehouse_return_id);
		}

		private IQueryable<wrapper> FilterByIdList(WrapperFilter f)
		{
			return db.wrapper.Where(s => f.id_list.Contains(s.id));
		}

		private IQueryable<wrapper> FilterByStatusList(WrapperFilter f)
		{
			return db.wrapper.Where(s => f.status_list.Contains(s.status));
		}

		private IQueryable<wrapper> FilterByProductName(WrapperFilter f)
		{
			// Filters through the batch and its production, matching product names that contain
			// the text as a substring.
			return db.wrapper.Where(s => s.batch.production.product_name.Contains(f.product_name));
		}

		private IQueryable<wrapper> FilterByGtin(WrapperFilter f)
		{
			return db.wrapper.Where(s => s.batch.production.product_gtin.Contains(f.product_gtin));
		}

		/// <summary>
		/// Status is checked ahead of gtin and name in ApplyFilter, so their combinations with
		/// status are handled here. Example: status 2 and product_gtin "460" give wrappers in
		/// status 2 whose production gtin contains "460".
		/// </summary>
		private IQueryable<wrapper> FilterByStatus(WrapperFilter f)
		{
			IQueryable<wrapper> q;

			if (f.product_gtin != null && f.product_gtin != "")
			{
				q = db.wrapper.Where(s => s.status == f.status &&
				s.batch.production.product_gtin.Contains(f.product_gtin));
			}

			else if (f.product_name != null && f.product_name != "")
			{
				q = db.wrapper.Where(s => s.status == f.status &&
				s.batch.production.product_name.Contains(f.product_name));
			}
			else
			{
				q = db.wrapper.Where(s => s.status == f.status);
			}

			return q;
		}

		private IQueryable<wrapper> FilterByDate(WrapperFilter f)
		{
			
			DateTime date = DateTime.MinValue;

			// On a parse failure date is DateTime.MinValue, so only batches created on that day
			// would match.
			DateTime.TryParseExact(f.date, "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.None, out date);

			IQueryable<wrapper> q;

			if (f.status != null)
			{
				if (f.product_gtin != null && f.product_gtin != "")
				{
					// Compares year, month and day of the batch creation time, so any time of day
					// on the requested date matches.
					q = db.wrapper.Where(s => s.batch.create_date.Year == date.Year &&
								 s.batch.create_date.Month == date.Month &&
								 s.batch.create_date.Day == date.Day &&
								 s.status == f.status &&
								 s.batch.production.product_gtin.Contains(f.product_gtin)
					);
				}

				else if (f.product_name != null && f.product_name != "")
				{
					q = db.wrapper.Where(s => s.batch.create_date.Year == date.Year &&
					s.batch.create_date.Month == date.Month &&
					s.batch.create_date.Day == date.Day &&
					s.status == f.status &&
					s.batch.production.product_name.Contains(f.product_name)
					);
				}
				else
				{
					q = db.wrapper.Where(s => s.batch.create_date.Year == date.Year &&
											 s.batch.create_date.Month == date.Month &&
											 s.batch.create_date.Day == date.Day &&
											 s.status == f.status
											);

				}

			}
			else
			{
				if (f.product_gtin != null && f.product_gtin != "")
				{
					q = db.wrapper.Where(s => s.batch.create_date.Year == date.Year &&
								 s.batch.create_date.Month == date.Month &&
								 s.batch.create_date.Day == date.Day &&
								 s.batch.production.product_gtin.Contains(f.product_gtin)
					);
				}

				else if (f.product_name != null && f.product_name != "")
				{
					q = db.wrapper.Where(s => s.batch.create_date.Year == date.Year &&
					s.batch.create_date.Month == date.Month &&
					s.batch.create_date.Day == date.Day &&
					s.batch.production.product_name.Contains(f.product_name)
					);
				}
				else
				{
					q = db.wrapper.Where(s => s.batch.create_date.Year == date.Year &&
										 s.batch.create_date.Month == date.Month &&
										 s.batch.create_date.Day == date.Day
					);

				}
			}

			return q;

		}

		private IQueryable<wrapper> FilterByBatchSerial(WrapperFilter f)
		{

			IQueryable<wrapper> q;

			if (f.status != null)
			{
				q = db.wrapper.Where(s => s.batch.batch_serial.Contains(f.batch_serial) && s.status == f.status);
			}
			else
			{
				q = db.wrapper.Where(s => s.batch.batch_serial.Contains(f.batch_serial));
			}

			return q;
		}

		private IQueryable<wrapper> FilterBySerial(WrapperFilter f)
		{
			IQueryable<wrapper> q;

			// serial_strict asks for an exact match; otherwise Contains becomes a LIKE substring
			// test in SQL.
			if (f.serial_strict)
			{
				q = db.wrapper.Where(s => s.serial == f.serial);
			}
			else
			{
				q = db.wrapper.Where(s => s.serial.Contains(f.serial));
			}

			return q;
		}

		private IQueryable<wrapper> FilterByParent(WrapperFilter f)
		{
			return db.wrapper.Where(s => s.parent_id == f.parent_id);
		}

		private IQueryable<wrapper> FilterByBatchId(WrapperFilter f)
		{
			IQueryable<wrapper> q;
			// Serial takes precedence over status, and status over status_list. The status list is
			// applied only with a strict serial or when neither serial nor status is set.
			if(f.serial != null && f.serial != "")
			{
				if(f.serial_strict)
				{
					if (f.status_list!=null && f.status_list.Count() > 0)
					{
						q = db.wrapper.Where(s => s.batch_id == f.batch_id && s.serial == f.serial && f.status_list.Contains(s.status));
					}
					else
					{
						q = db.wrapper.Where(s => s.batch_id == f.batch_id && s.serial == f.serial );
					}
					
				}
				else
				{
					q = db.wrapper.Where(s => s.batch_id == f.batch_id && s.serial.Contains(f.serial));
				}
			}
			else if (f.status != null)
			{
				q = db.wrapper.Where(s => s.batch.batch_id == f.batch_id && s.status == f.status);
			}
			else if (f.status_list != null && f.status_list.Count > 0)
			{
				q = db.wrapper.Where(s => s.batch_id == f.batch_id && f.status_list.Contains(s.status));
			}
			else
			{
				q = db.wrapper.Where(s => s.batch.batch_id == f.batch_id);
			}
			return q;
		}

		private IQueryable<wrapper> FilterByBatchIdList(WrapperFilter f)
		{
			IQueryable<wrapper> q;
			// Restricts to the listed batches, optionally narrowed by serial in the same strict or
			// substring way as FilterBySerial.
			if (f.serial != null && f.serial != "")
			{
				if (f.serial_strict)
				{
					q = db.wrapper.Where(s => s.serial == f.serial && f.batch_id_list.Contains(s.batch_id));
				}
				else
				{
					q = db.wrapper.Where(s => s.serial.Contains(f.serial) && f.batch_id_list.Contains(s.batch_id));
				}
			}
			else
			{
				q = db.wrapper.Where(s => f.batch_id_list.Contains(s.batch_id));
			}

			return q;
		}

		/// <summary>
		/// The first sort flag that is set wins, and direction_asc picks ascending or descending
		/// for it. skip and pageSize must already be non-null, as Find ensures, because the casts
		/// would throw on null.
		/// </summary>
		private IQueryable<wrapper> ApplySortOrder(IQueryable<wrapper> query, WrapperFilter f, int? skip, int? pageSize)
		{
			var q = query;
			if(f.sort_by_date)
			{
				if(f.direction_asc)
				{
					q = query.OrderBy(p => p.batch.create_date).Skip((int)skip).Take((int)pageSize);
				}
				else
				{
					q = query.OrderByDescending(p => p.batch.create_date).Skip((int)skip).Take((int)pageSize);
				}				
			}
			else if (f.sort_by_product_name)
			{
				if (f.direction_asc)
				{
					q = query.OrderBy(p => p.batch.production.product_name).Skip((int)skip).Take((int)pageSize);
				}
				else
				{
					q = query.OrderByDescending(p => p.batch.production.product_name).Skip((int)skip).Take((int)pageSize);
				}
			}
			else if (f.sort_by_product_gtin)
			{
				if (f.direction_asc)
				{
					q = query.OrderBy(p => p.batch.production.product_gtin).Skip((int)skip).Take((int)pageSize);
				}
				else
				{
					q = query.OrderByDescending(p => p.batch.production.product_gtin).Skip((int)skip).Take((int)pageSize);
				}
			}
			else if (f.sort_by_serial)
			{
				if (f.direction_asc)
				{
					q = query.OrderBy(p => p.serial).Skip((int)skip).Take((int)pageSize);
				}
				else
				{
					q = query.OrderByDescending(p => p.serial).Skip((int)skip).Take((int)pageSize);
				}
			}
			else if (f.sort_by_status)
			{
				if (f.direction_asc)
				{
					q = query.OrderBy(p => p.status).Skip((int)skip).Take((int)pageSize);
				}
				else
				{
					q = query.OrderByDescending(p => p.status).Skip((int)skip).Take((int)pageSize);
				}
			}
			else if (f.sort_by_batch)
			{
				if (f.direction_asc)
				{
					q = query.OrderBy(p => p.batch.batch_serial).Skip((int)skip).Take((int)pageSize);
				}
				else
				{
					q = query.OrderByDescending(p => p.batch.batch_serial).Skip((int)skip).Take((int)pageSize);
				}
			}
			else if (f.sort_by_child_amount)
			{
				if (f.direction_asc)
				{
					q = query.OrderBy(p => p.child_amount).Skip((int)skip).Take((int)pageSize);
				}
				else
				{
					q = query.OrderByDescending(p => p.child_amount).Skip((int)skip).Take((int)pageSize);
				}
			}
			else
			{
				// LINQ to Entities needs an ordering before Skip, so id gives a stable default
				// order for paging.
				q = query.OrderBy(p => p.id).Skip((int)skip).Take((int)pageSize);
			}

			return q;
		}

		/// <summary>
		/// Same filtering as the paged Find, but returns every matching row with no sort or page
		/// limit.
		/// </summary>
		public IEnumerable<wrapper> Find(IFilter filter)
		{
			var autoDetect = db.Configuration.AutoDetectChangesEnabled;
			db.Configuration.AutoDetectChangesEnabled = false;

			var query = db.wrapper as IQueryable<wrapper>;
			var f = filter as WrapperFilter;

			query = ApplyFilter(query, f);
			
			var result = query.ToList();
			db.Configuration.AutoDetectChangesEnabled = autoDetect;
			return result;
		}

		public wrapper Get(int id)
		{
			// Returns null when no row has this id.
			return db.wrapper.Find(id);
		}

		public IEnumerable<wrapper> GetAll()
		{
			// Returns the DbSet itself; each enumeration queries the whole table again.
			return db.wrapper;
		}

		public long Count(IFilter filter = null)
		{
			var autoDetect = db.Configuration.AutoDetectChangesEnabled;
			db.Configuration.AutoDetectChangesEnabled = false;

			var query = db.wrapper as IQueryable<wrapper>;
			// A null filter counts every row. A filter with no criterion set counts all rows or 0,
			// depending on get_all_if_not_filtered.
			if (filter != null)
			{
				query = ApplyFilter(query, filter as WrapperFilter);
			}
			var total = query.Count();
			db.Configuration.AutoDetectChangesEnabled = autoDetect;
			return total;
		}

		/// <summary>
		/// Only the first matching branch runs; when none matches, nothing is changed. The batch
		/// branch needs a status as well, so a batch_id without status falls through to the later
		/// branches.
		/// </summary>
		public void Update(IFilter filter, IUpdateObject uo)
		{
			var f = filter as WrapperFilter;
			var snUo = uo as WrapperUpdateObject;

			mapper.Map<WrapperUpdateObject, wrapper>(snUo);			

			// по партии
			if (f.batch_id != null && snUo.status != null)
			{
				UpdateByBatchId(f, snUo);
			}
			// по массиву id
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
		/// Each target id set on the update object issues its own bulk statement, so several can
		/// run for one call. Example: shipment 8 and return 4 with status 3 give two statements,
		/// each setting its id and status 3 on the listed rows.
		/// </summary>
		private void UpdateByIdList(WrapperFilter f, WrapperUpdateObject snUo)
		{
			if (snUo.warehouse_shipment_id != null)
			{
				if (snUo.status != null)
				{
					// The EntityFramework.Extensions Update runs one UPDATE in the database
					// without loading entities or going through SaveChanges; only the members
					// assigned here are written.
					db.wrapper.Where(x => f.id_list.Contains(x.id)).Update(x => new wrapper
					{
						warehouse_shipment_id = snUo.warehouse_shipment_id,
						status = (byte)snUo.status
					});
				}
				else
				{
					db.wrapper.Where(x => f.id_list.Contains(x.id)).Update(x => new wrapper
					{
						warehouse_shipment_id = snUo.warehouse_shipment_id									
					});
				}
			}
			if (snUo.warehouse_withdrawal_id != null)
			{
				if (snUo.status != null)
				{
					db.wrapper.Where(x => f.id_list.Contains(x.id)).Update(x => new wrapper
					{
						warehouse_withdrawal_id = snUo.warehouse_withdrawal_id,
						status = (byte)snUo.status
					});
				}
				else
				{
					db.wrapper.Where(x => f.id_list.Contains(x.id)).Update(x => new wrapper
					{
						warehouse_withdrawal_id = snUo.warehouse_withdrawal_id
					});
				}
			}
			if (snUo.warehouse_move_destruction_id != null)
			{
				if (snUo.status != null)
				{
					db.wrapper.Where(x => f.id_list.Contains(x.id)).Update(x => new wrapper
					{
						warehouse_move_destruction_id = snUo.warehouse_move_destruction_id,
						status = (byte)snUo.status
					});
				}
				else
				{
					db.wrapper.Where(x => f.id_list.Contains(x.id)).Update(x => new wrapper
					{
						warehouse_move_destruction_id = snUo.warehouse_move_destruction_id
					});
				}
			}
			if (snUo.warehouse_destruction_id != null)
			{
				if (snUo.status != null)
				{
					db.wrapper.Where(x => f.id_list.Contains(x.id)).Update(x => new wrapper
					{
						warehouse_destruction_id = snUo.warehouse_destruction_id,
						status = (byte)snUo.status
					});
				}
				else
				{
					db.wrapper.Where(x => f.id_list.Contains(x.id)).Update(x => new wrapper
					{
						warehouse_destruction_id = snUo.warehouse_destruction_id
					});
				}
			}
			if (snUo.warehouse_return_id != null)
			{
				if (snUo.status != null)
				{
					db.wrapper.Where(x => f.id_list.Contains(x.id)).Update(x => new wrapper
					{
						warehouse_return_id = snUo.warehouse_return_id,
						status = (byte)snUo.status
					});
				}
				else
				{
					db.wrapper.Where(x => f.id_list.Contains(x.id)).Update(x => new wrapper
					{
						warehouse_return_id = snUo.warehouse_return_id
					});
				}
			}
		}

		/// <summary>
		/// Selects rows by the filter's withdrawal id and writes the update object's one. If the
		/// update object has no withdrawal id, nothing changes.
		/// </summary>
		private void UpdateByWithdrawalId(WrapperFilter f, WrapperUpdateObject snUo)
		{
			if (snUo.warehouse_withdrawal_id != null)
			{
				if (snUo.status != null)
				{
					db.wrapper.Where(x => x.warehouse_withdrawal_id == f.warehouse_withdrawal_id).Update(x => new wrapper
					{
						warehouse_withdrawal_id = snUo.warehouse_withdrawal_id,
						status = (byte)snUo.status
					});
				}
				else
				{
					db.wrapper.Where(x => x.warehouse_withdrawal_id == f.warehouse_withdrawal_id).Update(x => new wrapper
					{
						warehouse_withdrawal_id = snUo.warehouse_withdrawal_id
					});
				}
			}
		}

		/// <summary>
		/// Same pattern as UpdateByWithdrawalId, keyed on the move-destruction id.
		/// </summary>
		private void UpdateByMoveDestruction(WrapperFilter f, WrapperUpdateObject snUo)
		{
			if (snUo.warehouse_move_destruction_id != null)
			{
				if (snUo.status != null)
				{
					db.wrapper.Where(x => x.warehouse_move_destruction_id == f.warehouse_move_destruction_id).Update(x => new wrapper
					{
						warehouse_move_destruction_id = snUo.warehouse_move_destruction_id,
						status = (byte)snUo.status
					});
				}
				else
				{
					db.wrapper.Where(x => x.warehouse_move_destruction_id == f.warehouse_move_destruction_id).Update(x => new wrapper
					{
						warehouse_move_destruction_id = snUo.warehouse_move_destruction_id
					});
				}
			}
		}

		/// <summary>
		/// Same pattern, keyed on the destruction id.
		/// </summary>
		private void UpdateByDestruction(WrapperFilter f, WrapperUpdateObject snUo)
		{
			if (snUo.warehouse_destruction_id != null)
			{
				if (snUo.status != null)
				{
					db.wrapper.Where(x => x.warehouse_destruction_id == f.warehouse_destruction_id).Update(x => new wrapper
					{
						warehouse_destruction_id = snUo.warehouse_destruction_id,
						status = (byte)snUo.status
					});
				}
				else
				{
					db.wrapper.Where(x => x.warehouse_destruction_id == f.warehouse_destruction_id).Update(x => new wrapper
					{
						warehouse_destruction_id = snUo.warehouse_destruction_id
					});
				}
			}
		}

		/// <summary>
		/// Same pattern, keyed on the return id.
		/// </summary>
		private void UpdateByReturnId(WrapperFilter f, WrapperUpdateObject snUo)
		{
			if (snUo.warehouse_return_id != null)
			{
				if (snUo.status != null)
				{
					db.wrapper.Where(x => x.warehouse_return_id == f.warehouse_return_id).Update(x => new wrapper
					{
						warehouse_return_id = snUo.warehouse_return_id,
						status = (byte)snUo.status
					});
				}
				else
				{
					db.wrapper.Where(x => x.warehouse_return_id == f.warehouse_return_id).Update(x => new wrapper
					{
						warehouse_return_id = snUo.warehouse_return_id
					});
				}
			}
		}

		/// <summary>
		/// Example: filter shipment 5 and update shipment 8 with status 2 move every row from
		/// shipment 5 to 8 and set status 2.
		/// </summary>
		private void UpdateByShipmentId(WrapperFilter f, WrapperUpdateObject snUo)
		{
			if (snUo.warehouse_shipment_id != null)
			{
				if (snUo.status != null)
				{
					db.wrapper.Where(x => x.warehouse_shipment_id == f.warehouse_shipment_id).Update(x => new wrapper
					{
						warehouse_shipment_id = snUo.warehouse_shipment_id,
						status = (byte) snUo.status
					});
				}
				else
				{
					db.wrapper.Where(x => x.warehouse_shipment_id == f.warehouse_shipment_id).Update(x => new wrapper
					{
						warehouse_shipment_id = snUo.warehouse_shipment_id
					});
				}
			}
		}

		private void UpdateByBatchId(WrapperFilter f, WrapperUpdateObject snUo)
		{
			// Sets only the status of every wrapper in the batch; Update(filter, uo) checks first
			// that status is not null, which the byte cast requires.
			db.wrapper.Where(x => x.batch_id == f.batch_id).Update(x => new wrapper { status = (byte)snUo.status });
		}

		public void Update(wrapper item)
		{
			// Attaches the entity if needed and marks it Modified as a whole, so every column is
			// written on the next save.
			db.Entry(item).State = EntityState.Modified;
		}

		public void Delete(IFilter filter)
		{
			var f = filter as WrapperFilter;

			// Only a batch_id together with a status deletes anything; any other filter leaves the
			// table unchanged.
			if (f.batch_id != null)
			{
				if (f.status != null)
				{
					// The bulk Delete removes matching rows in the database at once, without
					// loading them into the context.
					db.wrapper.Where(sn => sn.batch_id == f.batch_id && sn.status == f.status).Delete(); 
				}
			}
		}
		#endregion
	}
}
