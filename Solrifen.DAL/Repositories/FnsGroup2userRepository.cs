/*
 * Repository over the fns_group2user set of a caller-supplied SolrifenContext. Create, Update and
 * Delete stage changes on the shared context without saving, so whoever owns the context must
 * save. Reads go through Get by key or GetAll.
 */
using System;
using System.Linq;
using System.Collections.Generic;


using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
    public class FnsGroup2userRepository : IRepository<fns_group2user>
    {
        /// <summary>
        /// The context comes from the caller and may be shared with other repositories, and this
        /// class never saves or disposes it.
        /// </summary>
        private SolrifenContext db;

        public FnsGroup2userRepository(SolrifenContext context)
        {
            db = context;
        }

        public void AddRange(IEnumerable<object> lst)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The filter is not consulted, and every row in the table is counted in the database.
        /// </summary>
        public long Count(IFilter filter = null)
        {
            return db.fns_group2user.Count();
        }

        public void Create(fns_group2user item)
        {
            db.fns_group2user.Add(item);
        }

        public void Delete(IFilter filter)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The key is looked up in tracked entities and then the database. A missing row leaves the
        /// call as a silent no-op.
        /// </summary>
        public void Delete(int id)
        {
            fns_group2user fn_g2u = db.fns_group2user.Find(id);

            if (fn_g2u != null)
            {
                db.fns_group2user.Remove(fn_g2u);
            }
        }

        public IEnumerable<fns_group2user> Find(IFilter filter)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<fns_group2user> Find(IFilter filter, out long count, int? skip = null, int? pageSize = null)
        {
            throw new NotImplementedException();
        }

        public fns_group2user Get(int id)
        {
            return db.fns_group2user.Find(id);
        }

        public IEnumerable<fns_group2user> GetAll()
        {
            // The result is a live DbSet with deferred execution, so every enumeration issues a
            // new query.
            return db.fns_group2user;
        }

        /// <summary>
        /// Marking the entry Modified attaches a detached item and flags all of its columns for the
        /// next save.
        /// </summary>
        public void Update(fns_group2user item)
        {
            db.Entry(item).State = System.Data.Entity.EntityState.Modified;
        }

        public void Update(IFilter filter, IUpdateObject uo)
        {
            throw new NotImplementedException();
        }
    }
}
