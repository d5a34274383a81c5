/*
 * Reads and writes fns rows through a shared SolrifenContext, filtering by url. Update saves at
 * once, unlike Create and Delete, which only stage changes. Count matches url exactly, while both
 * Find overloads match a substring, so for the same filter a count can be smaller than what Find
 * returns.
 */
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace Solrifen.DAL.Repositories
{
    public class FnsRepository : IRepository<fns>
    {
        private SolrifenContext db;

        public FnsRepository(SolrifenContext context)
        {
            this.db = context;
        }

        public IEnumerable<fns> GetAll()
        {
            return db.fns;
        }

        public fns Get(int id)
        {
            return db.fns.Find(id);
        }

        public void Create(fns i)
        {
            db.fns.Add(i);
        }

        public void Update(fns i)
        {
            // An id of zero or below is treated as a new row. The SaveChanges on either path
            // commits every change pending on the context, including any staged earlier by Create
            // or Delete.
            if (i.id <= 0)
            {
                this.Create(i);
                db.SaveChanges();
            }
            else
            {
                db.Entry(i).State = EntityState.Modified;
                db.SaveChanges();
            }
        }

        public IEnumerable<fns> Find(Expression<Func<fns, Boolean>> predicate)
        {
            return db.fns.Where(predicate).ToList();
        }

        public void Delete(int id)
        {
            fns i = db.fns.Find(id);
            if (i != null)
                db.fns.Remove(i);
        }

        public void DeleteRange(int parrent)
        {
            throw new NotImplementedException();
        }

        public void AddRange(IEnumerable<object> lst)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<fns> Find(Expression<Func<fns, bool>> filter = null, string[] includePaths = null, int? page = 0, int? pageSize = default(int?), List<SortExpression<fns>> sortExpressions = null)
        {
            throw new NotImplementedException();
        }

        public long Count(IFilter filter = default(IFilter))
        {
            db.Configuration.AutoDetectChangesEnabled = false;
            var p = default(System.Linq.Expressions.Expression<System.Func<fns, bool>>);
            if (filter != null)
            {
                var f = filter as FnsFilter;
                if (f.Url != null)
                {
                    // Equals is an exact match, so a partial url that Find would match counts
                    // nothing here.
                    p = (x => x.url.Equals(f.Url));
                }
            }

            // With no filter, or a filter whose Url is null, every fns row is counted.
            return p != null ? db.fns.Count(p) : db.fns.Count();
        }

        public IEnumerable<fns> Find(IFilter filter)
        {
            db.Configuration.AutoDetectChangesEnabled = false;
            IQueryable<fns> query = db.fns;
            var f = filter as FnsFilter;
            if (!String.IsNullOrEmpty(f.Url))
            {
                // Substring match on url; an empty or null Url leaves every row in the query.
                query = db.fns.Where(s => s.url.Contains(f.Url));
            }
            return query.ToList();            
        }

        public IEnumerable<fns> Find(IFilter filter, out long count, int? skip = default(int?), int? pageSize = default(int?))
        {
            // The previous change-detection setting is kept so it can be put back once the query
            // has run.
            var autoDetect = db.Configuration.AutoDetectChangesEnabled;
            db.Configuration.AutoDetectChangesEnabled = false;
            IQueryable<fns> query = db.fns;
            var f = filter as FnsFilter;
            if (!String.IsNullOrEmpty(f.Url))
            {
                query = db.fns.Where(s => s.url.Contains(f.Url));
            }

            count = query.Count();

            if (!pageSize.HasValue || pageSize.Value <= 0)
            {
                pageSize = 10;
            }

            // Skip is reset when every match fits on one page, so count 7 with pageSize 10 and
            // skip 10 still returns the 7 rows rather than an empty page.
            if (count <= pageSize || !skip.HasValue || skip.Value <= 0)
            {
                skip = 0;
            }

            // Highest id comes first, and ToList runs the query before the setting is restored.
            var result = query
                    .OrderByDescending(p => p.id)                        
                    .Skip(skip.Value)
                    .Take(pageSize.Value)
                    .ToList();
            db.Configuration.AutoDetectChangesEnabled = autoDetect;
            return result;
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
