/*
 * Entity Framework access to the erp set through a shared SolrifenContext. Create and Delete only
 * stage changes, but Update saves at once and inserts when the key is not yet assigned. Both
 * filter-based Find overloads apply one criterion by precedence: Any against name or url, then
 * Name, then Url, and with none set they return every row. Count narrows only by an exact url.
 * Reads turn off automatic change detection on the shared context, and it stays off.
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
	public class ErpRepository: IRepository<erp>
	{
		private SolrifenContext db;

		public ErpRepository(SolrifenContext context)
		{
			db = context;
		}

		public IEnumerable<erp> GetAll()
		{
			return this.db.erp;
		}

		public erp Get(int id)
		{
			return this.db.erp.Find(id);
		}

		public void Create(erp u)
		{
			this.db.erp.Add(u);
		}

		public void Update(erp i)
		{
			// An erp_id of 0 or below is taken as a new record. Either branch's SaveChanges also
			// commits any other pending changes in the shared context.
			if (i.erp_id > 0)
			{
				db.Entry(i).State = EntityState.Modified;
				db.SaveChanges();
			}
			else
			{
				Create(i);
				db.SaveChanges();
			}
		}
		public IEnumerable<erp> Find(Expression<Func<erp, bool>> predicate)
		{
			// The expression is translated to SQL and materialized immediately by ToList.
			return db.erp.Where(predicate).ToList();
		}

		public void Delete(int id)
		{
			erp item = this.db.erp.Find(id);
			// A missing id is silently ignored.
			if (item != null)
				this.db.erp.Remove(item);
		}

		public void DeleteRange(int parrent)
		{
			throw new NotImplementedException();
		}

		public void AddRange(IEnumerable<object> lst)
		{
			throw new NotImplementedException();
		}
		
		public IEnumerable<erp> Find(
			Expression<Func<erp, bool>> filter = null, string[] includePaths = null,
			int? page = 0, int? pageSize = null, List<SortExpression<erp>> sortExpressions = null)
		{
			throw new NotImplementedException();
		}

		public long Count(IFilter filter=null)
		{
			db.Configuration.AutoDetectChangesEnabled = false;
			Expression<Func<erp, bool>> predicate = null;
			if (filter != null)
			{
				var iMainFilter = filter as ErpFilter;
				// Exact equality, unlike the Contains matching in Find. Name and Any do not narrow
				// the count.
				if (iMainFilter.Url != null)
					predicate = x => x.url.Equals(iMainFilter.Url);
			}
			return predicate != null ? db.erp.Count(predicate) : db.erp.Count();
		}

		public IEnumerable<erp> Find(IFilter filter)
		{
			db.Configuration.AutoDetectChangesEnabled = false;
			IQueryable<erp> q = db.erp;
			ErpFilter iMainFilter = (filter as ErpFilter);
			// Example: Any "sap" returns rows whose erp_name or url contains it, and Name and Url
			// are then ignored.
			if (!string.IsNullOrEmpty(iMainFilter.Any))
				q = db.erp.Where(s => s.erp_name.Contains(iMainFilter.Any) || s.url.Contains(iMainFilter.Any));
			else if (!string.IsNullOrEmpty(iMainFilter.Name))
				q = db.erp.Where(s => s.erp_name.Contains(iMainFilter.Name));
			else if (!string.IsNullOrEmpty(iMainFilter.Url))
				q = db.erp.Where(s => s.url.Contains(iMainFilter.Url));
			return q.ToList();
		}

		public IEnumerable<erp> Find(IFilter filter, out long count, int? skip = null, int? pageSize = null)
		{
			db.Configuration.AutoDetectChangesEnabled = false;
			IQueryable<erp> q = db.erp;
			ErpFilter iMainFilter = filter as ErpFilter;
			if (!string.IsNullOrEmpty(iMainFilter.Any))
				q = db.erp.Where(s => s.erp_name.Contains(iMainFilter.Any) || s.url.Contains(iMainFilter.Any));
			else if (!string.IsNullOrEmpty(iMainFilter.Name))
				q = db.erp.Where(s => s.erp_name.Contains(iMainFilter.Name));
			else if (!string.IsNullOrEmpty(iMainFilter.Url))
				q = db.erp.Where(s => s.url.Contains(iMainFilter.Url));
			// Total matches before paging.
			count = q.Count();
			pageSize = pageSize <= 0 || !pageSize.HasValue ? 10 : pageSize;
			// Same rule as the equipment repository. Example: count 30, pageSize 0 becomes 10, and
			// skip 10 returns rows 11 to 20 in descending erp_id order. With count 10 or less,
			// skip is forced to 0.
			skip = skip <= 0 || (count) <= pageSize || !skip.HasValue ? 0 : skip;
			return q.OrderByDescending(p => p.erp_id).Skip(skip.Value).Take(pageSize.Value).ToList();
		}

		public void Update(IFilter filter, IUpdateObject uo)
		{
			throw new NotImplementedException();
		}

		public void Delete(IFilter filter)
		{
			throw new NotImplementedException();
		}
	}
}
