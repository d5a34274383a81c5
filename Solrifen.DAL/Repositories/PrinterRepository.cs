/*
 * Data access for printer records through Entity Framework on a SolrifenContext that the caller
 * supplies, behind the generic IRepository contract. Create, Delete and Update only stage changes
 * in that context and never call SaveChanges. The query methods narrow results by the filter's IP
 * when one is given. The paged Find also returns the total match count.
 */
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Solrifen.DAL.Repositories
{
    public class PrinterFilter : IFilter
    {
        public string printer_name { get; set; }

        public string Ip { get; set; }
    }

    public class PrinterRepository : IRepository<printer>
    {
        SolrifenContext db;

        public PrinterRepository(SolrifenContext context)
        {
            this.db = context;
        }

        public void AddRange(IEnumerable<object> lst)
        {
            throw new NotImplementedException();
        }

        public void Create(printer item)
        {
            db.printer.Add(item);
        }

        public void Delete(int id)
        {
            // DbSet.Find checks entities already tracked by the context before querying, and an
            // unknown id leaves the set unchanged.
            printer emp = db.printer.Find(id);
            if (emp != null)
                db.printer.Remove(emp);
        }

        public IEnumerable<printer> Find(IFilter filter, out long count, int? skip = null, int? pageSize = null)
        {
            // This flag stays off on the shared context after the call, so later change tracking
            // through the same context is affected too.
            db.Configuration.AutoDetectChangesEnabled = false;
            // Unlike Count, a null or non-PrinterFilter argument is not checked, so reading pf.Ip
            // throws NullReferenceException.
            var pf = filter as PrinterFilter;
            var p = db.printer as IQueryable<printer>;
            if (!string.IsNullOrEmpty(pf.Ip))
            {
                // Substring match, whereas the unpaged Find and Count compare the IP exactly.
                p = db.printer.Where(s => s.ip.Contains(pf.Ip));
            }

            count = p.Count();

            // Example: pageSize null gives 10; count 8 with skip 20 resets skip to 0; count 25,
            // skip 20 returns the last 5.
            if (!pageSize.HasValue || pageSize.Value <= 0) pageSize = 10;
            if (count <= pageSize || !skip.HasValue || skip.Value <= 0) skip = 0;

            // Sorting by name descending before Skip/Take keeps pages stable, and ToList runs the
            // query immediately.
            return p.OrderByDescending(_ => _.printer_name).Skip(skip.Value).Take(pageSize.Value).ToList();
        }

        public IEnumerable<printer> Find(IFilter filter)
        {
            db.Configuration.AutoDetectChangesEnabled = false;
            PrinterFilter pf = filter as PrinterFilter;
            IQueryable<printer> p = db.printer;
            if (!string.IsNullOrEmpty(pf.Ip))
            {
                p = db.printer.Where(s => s.ip == pf.Ip);
            }

            return p.ToList();
        }

        public printer Get(int id)
        {
            return db.printer.Find(id);
        }

        public IEnumerable<printer> GetAll()
        {
            // Returns the DbSet itself, so each enumeration queries the database again.
            return db.printer;
        }

        public long Count(IFilter filter = null)
        {
            db.Configuration.AutoDetectChangesEnabled = false;
            var pf = filter as PrinterFilter;
            IQueryable<printer> p = db.printer;
            // A null filter is accepted here and counts every printer.
            if (pf != null && !string.IsNullOrEmpty(pf.Ip))
            {
                p = db.printer.Where(s => s.ip == pf.Ip);
            }
            return p.Count();
        }

        public void Update(IFilter filter, IUpdateObject uo)
        {
            throw new NotImplementedException();
        }

        public void Update(printer item)
        {
            // Marking the entry Modified attaches a detached item and flags all its properties for
            // update.
            db.Entry(item).State = EntityState.Modified;
        }

        public void Delete(IFilter filter)
        {
            throw new NotImplementedException();
        }
    }
}
