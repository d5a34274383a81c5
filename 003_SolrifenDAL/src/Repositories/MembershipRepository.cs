using System;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Solrifen.DAL.Repositories
{
    /// <summary>
    /// Internal repository for membership records, bound to the context passed in.
    /// </summary>
    class MembershipRepository : IRepository<membership>
    {
        private SolrifenContext db;

        public MembershipRepository(SolrifenContext context)
        {
            db = context;
        }
        public IEnumerable<membership> GetAll()
        {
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
            // The predicate is translated by Entity Framework, so it may only use members it can
            // convert to SQL.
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
            // The filter is not applied; this always counts every membership row.
            return db.membership.Count();
        }
    }
}
