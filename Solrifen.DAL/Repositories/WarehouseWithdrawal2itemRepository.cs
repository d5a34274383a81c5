/*
 * Gives basic create, read, update and delete access to warehouse_withdrawal2item rows through a
 * shared context, with no filtering, sorting or paging. Changes are only staged on the context and
 * reach the database when the context's owner saves them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using Solrifen.DAL.Interfaces;
using Solrifen.DAL.Entities;

namespace Solrifen.DAL.Repositories
{
    public class WarehouseWithdrawal2itemRepository : IRepository<warehouse_withdrawal2item>
    {
        SolrifenContext db;
        public WarehouseWithdrawal2itemRepository(SolrifenContext context) { db = context; }

        public void AddRange(IEnumerable<object> lst)
        {
            throw new NotImplementedException();
        }

        public long Count(IFilter filter = null)
        {
            // Counts every row and does not consult the filter argument.
            return db.warehouse_withdrawal2item.Count();
        }

        public void Create(warehouse_withdrawal2item item)
        {
            db.warehouse_withdrawal2item.Add(item);
        }

        public void Delete(IFilter filter)
        {
            throw new NotImplementedException();
        }

        public void Delete(int id)
        {
            warehouse_withdrawal2item f = db.warehouse_withdrawal2item.Find(id);

            // An unknown id is ignored.
            if (f != null)
                db.warehouse_withdrawal2item.Remove(f);
        }

        public IEnumerable<warehouse_withdrawal2item> Find(IFilter filter)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<warehouse_withdrawal2item> Find(IFilter filter, out long count, int? skip = null, int? pageSize = null)
        {
            throw new NotImplementedException();
        }

        public warehouse_withdrawal2item Get(int id)
        {
            return db.warehouse_withdrawal2item.Find(id);
        }

        public IEnumerable<warehouse_withdrawal2item> GetAll()
        {
            // Returns the DbSet itself, so each enumeration queries the whole table.
            return db.warehouse_withdrawal2item;
        }

        public void Update(warehouse_withdrawal2item item)
        {
            // Attaches a detached item if needed and marks all its properties modified, so every
            // column is written on save.
            db.Entry(item).State = EntityState.Modified;
        }

        public void Update(IFilter filter, IUpdateObject uo)
        {
            throw new NotImplementedException();
        }
    }
}
