/*
 * Gives generic repository access to the warehouse_shipment2batch rows of SolrifenContext. Create,
 * Delete and Update only change what the context tracks. Nothing reaches the database until
 * SaveChanges is called on the same context, so several repository calls can be saved together.
 */
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System;

namespace Solrifen.DAL.Repositories
{
    public class WarehouseShipment2batchRepository : IRepository<warehouse_shipment2batch>
    {
        private SolrifenContext db = null;
        public WarehouseShipment2batchRepository(SolrifenContext context)
        {
            db = context;
        }

        public void AddRange(IEnumerable<object> lst)
        {
            throw new NotImplementedException();
        }

        public long Count(IFilter filter = null)
        {
            // Counts every row of the table with a single query run on the database side.
            return db.warehouse_shipment2batch.Count();
        }

        public void Create(warehouse_shipment2batch item)
        {
            db.warehouse_shipment2batch.Add(item);
        }

        public void Delete(IFilter filter)
        {
            throw new NotImplementedException();
        }

        public void Delete(int id)
        {
            // Find returns an entity the context already tracks without querying, otherwise loads
            // it by key; an id with no row leaves the context unchanged.
            warehouse_shipment2batch ep = db.warehouse_shipment2batch.Find(id);
            if (ep != null)
            {
                db.warehouse_shipment2batch.Remove(ep);
            }
        }

        public IEnumerable<warehouse_shipment2batch> Find(IFilter filter)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<warehouse_shipment2batch> Find(IFilter filter, out long count, int? skip = null, int? pageSize = null)
        {
            throw new NotImplementedException();
        }

        public warehouse_shipment2batch Get(int id)
        {
            // Returns null when no row has this key.
            return db.warehouse_shipment2batch.Find(id);
        }

        public IEnumerable<warehouse_shipment2batch> GetAll()
        {
            return db.warehouse_shipment2batch;
        }

        public void Update(warehouse_shipment2batch item)
        {
            // Marks every column modified and attaches item if it is detached; the write happens
            // at the next SaveChanges.
            db.Entry(item).State = EntityState.Modified;
        }

        public void Update(IFilter filter, IUpdateObject uo)
        {
            throw new NotImplementedException();
        }
    }

}
