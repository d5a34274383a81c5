/*
 * Entity Framework access to the equipment set through a SolrifenContext supplied at construction.
 * Create, Update and Delete only stage changes in that context and never call SaveChanges, so
 * whoever owns the context must save. Find and Count switch off automatic change detection on the
 * context, and it stays off for later work on the same context. Both Find overloads build one
 * query by precedence: Any as a name substring, then Active, then Ip with Port (unpaged only),
 * then the ID list. With none of these set, every row matches.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
	public class EquipmentRepository: IRepository<equipment>
	{
		private SolrifenContext db;

		public EquipmentRepository(SolrifenContext context)
		{
			db = context;
		}

		public void AddRange(IEnumerable<object> lst)
		{
			throw new NotImplementedException();
		}

		public void Create(equipment item)
		{
			db.equipment.Add(item);
		}

		public void Delete(int id)
		{
			// When no row has this id, nothing is removed and no error is raised.
			equipment item = db.equipment.Find(id);
			if (item != null)
				db.equipment.Remove(item);
		}

		public IEnumerable<equipment> Find(IFilter filter, out long count, int? skip = null, int? pageSize = null)
		{
			db.Configuration.AutoDetectChangesEnabled = false;
			IQueryable<equipment> q = db.equipment;
			EquipmentFilter iMainFilter = filter as EquipmentFilter;
			var active=iMainFilter.Active;
			if (!string.IsNullOrEmpty(iMainFilter.Any))
				q = db.equipment.Where(s => s.equipment_name.Contains(iMainFilter.Any));
			else
			{
				// The paged overload has no Ip/Port branch, so those criteria are ignored here.
				if(active.HasValue)
					q = db.equipment.Where(s => s.active == iMainFilter.Active.Value);
				else
				{
					// A null or empty ID list adds no restriction, so all rows match.
					if (iMainFilter.IDs != null && iMainFilter.IDs.Count() > 0)
						q = db.equipment.Where(s => iMainFilter.IDs.Contains(s.equipment_id));
				}
			}
			// Counted before paging, so count is the total number of matches and not the size of
			// the returned page.
			count = q.Count();
			pageSize = pageSize <= 0 || !pageSize.HasValue ? 10 : pageSize;
			// skip is a row offset, not a page number. Example: pageSize null becomes 10, and with
			// count 8 and skip 5 skip becomes 0 because everything fits one page. With count 25
			// and skip 20, rows 21 to 25 come back.
			skip = skip <= 0 || (count) <= pageSize || !skip.HasValue ? 0 : skip;
			// Descending id order puts the highest ids first and gives Skip a stable order.
			return q.OrderByDescending(p => p.equipment_id).Skip(skip.Value).Take(pageSize.Value).ToList();
		}

		public IEnumerable<equipment> Find(IFilter filter)
		{
			db.Configuration.AutoDetectChangesEnabled = false;
			IQueryable<equipment> q = db.equipment;
			EquipmentFilter iMainFilter = filter as EquipmentFilter;
		if (!string.IsNullOrEmpty(iMainFilter.Any))
				q = db.equipment.Where(s => s.equipment_name.Contains(iMainFilter.Any));
			else if (iMainFilter.Active.HasValue)
				q = db.equipment.Where(s => s.active == iMainFilter.Active.Value);
			else
			{
				if (!string.IsNullOrEmpty(iMainFilter.Ip) && iMainFilter.Port.HasValue)
					q = db.equipment.Where(s => s.ip == iMainFilter.Ip&&s.port==iMainFilter.Port.Value);
				else
				{
					if (iMainFilter.IDs != null && iMainFilter.IDs.Count() > 0)
						q = db.equipment.Where(s => iMainFilter.IDs.Contains(s.equipment_id));
				}
			}
			return q.ToList();
		}

		public equipment Get(int id)
		{
			// DbSet.Find checks entities already tracked by the context before it queries the
			// database, and returns null when none is found.
			return db.equipment.Find(id);
		}

		public IEnumerable<equipment> GetAll()
		{
			// Returns the DbSet itself, so each enumeration runs a fresh database query.
			return db.equipment;
		}


		public long Count(IFilter filter = null)
		{
			db.Configuration.AutoDetectChangesEnabled = false;
			Expression<Func<equipment, bool>> predicate = null;
			if (filter != null)
			{
				var iMainFilter = filter as EquipmentFilter;
				// Only Active is honoured here; Any, Ip, Port and IDs do not affect the count.
				if (iMainFilter.Active != null)
					predicate = x => x.active == iMainFilter.Active.Value;
			}
			return predicate != null ? db.equipment.Count(predicate) : db.equipment.Count();
		}

		public void Update(IFilter filter, IUpdateObject uo)
		{
			throw new NotImplementedException();
		}
		public void Update(equipment item)
		{
			// Attaches the item if it is untracked and marks every property modified, so the next
			// save writes the whole row.
			db.Entry(item).State = EntityState.Modified;
		}

		public void Delete(IFilter filter)
		{
			throw new NotImplementedException();
		}
	}
}
