/*
 * Wraps the settings table of SolrifenContext behind the generic repository interface. Create and
 * Update each call SaveChanges on the context at once, so every call is its own database write.
 * GetAll hands back the live set for the caller to query further.
 */
using System.Collections.Generic;
using System.Data.Entity;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
    public class SettingsRepository : IRepository<settings>
    {
        /// <summary>
        /// Context supplied by the caller; the repository keeps no other state and does not dispose
        /// it.
        /// </summary>
        private readonly SolrifenContext db;

        public SettingsRepository(SolrifenContext context)
        {
            db = context;
        }

        public void AddRange(IEnumerable<object> lst)
        {
            throw new System.NotImplementedException();
        }

        public void Create(settings item)
        {
            // Add only stages the row, and SaveChanges right after writes it, so any database
            // error surfaces here rather than at a later save.
            db.settings.Add(item);
            db.SaveChanges();
        }

        public void Delete(int id)
        {
            throw new System.NotImplementedException();
        }

        public void DeleteRange(int parrent)
        {
            throw new System.NotImplementedException();
        }

        public IEnumerable<settings> Find(IFilter filter, out long count, int? skip = null, int? pageSize = null)
        {
            throw new System.NotImplementedException();
        }

        public IEnumerable<settings> Find(IFilter filter)
        {
            throw new System.NotImplementedException();
        }

        public settings Get(int id)
        {
            throw new System.NotImplementedException();
        }

        public IEnumerable<settings> GetAll()
        {
            // Returns the DbSet itself: nothing runs until it is enumerated, and each enumeration
            // queries the database again.
            return db.settings;
        }

        public long Count(IFilter filter)
        {
            throw new System.NotImplementedException();
        }

        public void Update(IFilter filter, IUpdateObject uo)
        {
            throw new System.NotImplementedException();
        }

        public void Update(settings item)
        {
            // Setting Modified attaches a detached item and marks every property as changed, so
            // the whole row is rewritten by the SaveChanges that follows.
            db.Entry(item).State = EntityState.Modified;
            db.SaveChanges();
        }

        public void Delete(IFilter filter)
        {
            throw new System.NotImplementedException();
        }
    }
}
