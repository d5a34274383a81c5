/*
 * Wraps the warehouse_relabeling2item set of a SolrifenContext supplied by the caller, giving add,
 * lookup, modify and delete operations that only stage work in that context; saving is done by
 * whoever owns it.
 */
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Solrifen.DAL.Repositories
{
    public class WarehouseRelabeling2itemRepository : IRepository<warehouse_relabeling2item>
    {
        SolrifenContext db;
        public WarehouseRelabeling2itemRepository(SolrifenContext context)
        {
            db = context;
        }
        public void AddRange(IEnumerable<object> lst)
        {
            throw new NotImplementedException();
        }

        public long Count(IFilter filter = null)
        {
            // The filter is not read; the result is always the full row count.
            return db.warehouse_relabeling2item.Count();
        }

        public void Create(warehouse_relabeling2item item)
        {
            db.warehouse_relabeling2item.Add(item);
        }

        public void Delete(IFilter filter)
        {
            throw new NotImplementedException();
        }

        public void Delete(int id)
        {
            // For an unknown id Find returns null and nothing is removed.
            warehouse_relabeling2item item = db.warehouse_relabeling2item.Find(id);
            if (item != null)
                db.warehouse_relabeling2item.Remove(item);
        }

        public IEnumerable<warehouse_relabeling2item> Find(IFilter filter)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<warehouse_relabeling2item> Find(IFilter filter, out long count, int? skip = default(int?), int? pageSize = default(int?))
        {
            throw new NotImplementedException();
        }

        public warehouse_relabeling2item Get(int id)
        {
            return db.warehouse_relabeling2item.Find(id);
        }

        public IEnumerable<warehouse_relabeling2item> GetAll()
        {
            // The DbSet is returned as is, so each enumeration sends a new query.
            return db.warehouse_relabeling2item;
        }

        public void Update(warehouse_relabeling2item item)
        {
            // Setting Modified attaches the entity if it is detached and marks every property as
            // changed for the next save.
            db.Entry(item).State = EntityState.Modified;
        }

        public void Update(IFilter filter, IUpdateObject uo)
        {
            throw new NotImplementedException();
        }
    }
}
