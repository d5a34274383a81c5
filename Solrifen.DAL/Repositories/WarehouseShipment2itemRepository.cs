/*
 * Gives generic repository access to the warehouse_shipment2item rows of SolrifenContext. Create,
 * Delete and Update only stage changes in the context. They reach the database when SaveChanges
 * runs on that same context, which lets one save cover several repository calls.
 */
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System;

namespace Solrifen.DAL.Repositories
{
    public class WarehouseShipment2itemRepository : IRepository<warehouse_shipment2item>
    {
        private SolrifenContext db = null;
        public WarehouseShipment2itemRepository(SolrifenContext context)
        {
            db = context;
        }

        public void AddRange(IEnumerable<object> lst)
        {
            throw new NotImplementedException();
        }

        public long Count(IFilter filter = null)
        {
            // Counts every row of the table; the count is computed by the database, not in memory.
            return db.warehouse_shipment2item.Count();
        }

        public void Create(warehouse_shipment2item item)
        {
            db.warehouse_shipment2item.Add(item);
        }

        public void Delete(IFilter filter)
        {
            throw new NotImplementedException();
        }

        public void Delete(int id)
        {
            // Find checks entities already tracked by the context before querying by key; when no
            // row matches, nothing is staged.
            warehouse_shipment2item ep = db.warehouse_shipment2item.Find(id);
            if (ep != null)
            {
                db.warehouse_shipment2item.Remove(ep);
            }
        }

        public IEnumerable<warehouse_shipment2item> Find(IFilter filter)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<warehouse_shipment2item> Find(IFilter filter, out long count, int? skip = null, int? pageSize = null)
        {
            throw new NotImplementedException();
        }

        public warehouse_shipment2item Get(int id)
        {
            // Returns null when no row has this key.
            return db.warehouse_shipment2item.Find(id);
        }

        public IEnumerable<warehouse_shipment2item> GetAll()
        {
            return db.warehouse_shipment2item;
        }

        public void Update(warehouse_shipment2item item)
        {
            // Every property is marked modified, attaching item if needed, so the next SaveChanges
            // rewrites the whole row.
            db.Entry(item).State = EntityState.Modified;
        }

        public void Update(IFilter filter, IUpdateObject uo)
        {
            throw new NotImplementedException();
        }
    }

}
