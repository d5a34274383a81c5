/*
 * Exposes the membership table of a SolrifenContext through IRepository and stages writes on the
 * context until it is saved. Filters play no part here: Count and both IFilter-based Find
 * overloads take every row, and the paged Find orders by user_id ascending. Only the predicate
 * overload of Find narrows results, while the filter-based Delete and Update throw
 * NotSupportedException.
 */
using System;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Solrifen.DAL.Repositories
{
    class MembershipRepository : IRepository<membership>
    {
        private SolrifenContext db;

        public MembershipRepository(SolrifenContext context)
        {
            db = context;
        }
        public IEnumerable<membership> GetAll()
        {
            // Returns the set without loading it, so each enumeration queries the database again.
            return db.membership;
        }

        public membership Get(int id)
        {
            return db.membership.Find(id);
        }

        public void Create(membership v)
        {
            db.membership.Add(v);
        }

        public void Update(membership v)
        {
            db.Entry(v).State = System.Data.Entity.EntityState.Modified;
        }

        public IEnumerable<membership> Find(
            Expression<Func<membership, Boolean>> predicate)
        {
            // Entity Framework translates the predicate to SQL, so it may use only translatable
            // expressions; the results are loaded at once.
            return db.membership.Where(predicate).ToList();
        }

        public void Delete(int id)
        {
            membership v = db.membership.Find(id);
            if (v != null)
                db.membership.Remove(v);
        }

        public long Count(IFilter filter)
        {
            // The filter is ignored, so this is the total row count.
            return db.membership.Count();
        }

        public void AddRange(IEnumerable<object> lst)
        {
            db.membership.AddRange(lst.Cast<membership>());
        }

        public IEnumerable<membership> Find(IFilter filter)
        {
            // There is no membership filter; like Count, this takes every row.
            return db.membership.ToList();
        }

        public IEnumerable<membership> Find(IFilter filter, out long count, int? skip = null, int? pageSize = null)
        {
            count = db.membership.Count();
            if (!pageSize.HasValue || pageSize.Value <= 0) pageSize = 10;
            // Same paging rule as for medicines: for example, count 5, pageSize 10 and skip 20
            // reset skip to 0, so all 5 rows come back.
            if (count <= pageSize.Value || !skip.HasValue || skip.Value <= 0) skip = 0;
            return db.membership.OrderBy(v => v.user_id).Skip(skip.Value).Take(pageSize.Value).ToList();
        }

        public void Delete(IFilter filter)
        {
            // With no membership filter this would remove every account.
            throw new NotSupportedException();
        }

        public void Update(IFilter filter, IUpdateObject uo)
        {
            throw new NotSupportedException();
        }
    }
}
