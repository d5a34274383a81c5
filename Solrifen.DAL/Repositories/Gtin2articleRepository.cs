/*
 * Reads and writes gtin2article rows through a shared SolrifenContext, looking them up by
 * equipment_id or by exact gtin. Both Find overloads and Count apply the same precedence: gtin is
 * used only when equipment_id is null, and with neither set the whole table is used. Each query
 * method saves the context's change-detection setting, turns it off for the read and restores it
 * afterwards. Create, Update and Delete only stage changes, and saving is left to the caller.
 */
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace Solrifen.DAL.Repositories
{
    public class Gtin2articleRepository : IRepository<gtin2article
        >
    {
        private SolrifenContext db;

        public Gtin2articleRepository(SolrifenContext context)
        {
            this.db = context;
        }

        public void AddRange(IEnumerable<object> lst)
        {
            throw new NotImplementedException();
        }

        public void Create(gtin2article item)
        {
            db.gtin2article.Add(item);
        }

        public void Delete(int id)
        {
            gtin2article i = db.gtin2article.Find(id);
            if (i != null)
                db.gtin2article.Remove(i);
        }

        public void DeleteRange(int parrent)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<gtin2article> Find(IFilter filter, out long count, int? skip = default(int?), int? pageSize = default(int?))
        {
            var detectChanges = db.Configuration.AutoDetectChangesEnabled;
            db.Configuration.AutoDetectChangesEnabled = false;
            IQueryable<gtin2article> query = db.gtin2article;
            var f = filter as Gtin2articleFilter;
            // When a filter sets both equipment_id and gtin, the gtin is ignored.
            if (f.equipment_id != null)
            {
                query = db.gtin2article.Where(s => s.equipment_id == f.equipment_id.Value);
            }
            else if (!String.IsNullOrEmpty(f.gtin))
            {
                // gtin is compared for equality, not as a substring.
                query = db.gtin2article.Where(s => s.gtin == f.gtin);
            }

            count = query.Count();

            if (!pageSize.HasValue || pageSize.Value <= 0)
            {
                pageSize = 10;
            }

            // With count 30, pageSize 10 and skip 10, skip is kept and rows 11 to 20 by descending
            // id come back; a null or zero skip gives the first page.
            if (count <= pageSize || !skip.HasValue || skip.Value <= 0)
            {
                skip = 0;
            }

            // Ordering by descending id puts the highest ids first and gives Skip the ordering it
            // needs.
            var result = query
                    .OrderByDescending(p => p.id)
                    .Skip(skip.Value)
                    .Take(pageSize.Value)
                    .ToList();
            // Restored only after ToList, because the query runs there.
            db.Configuration.AutoDetectChangesEnabled = detectChanges;
            return result;
        }

        public gtin2article Get(int id)
        {
            return db.gtin2article.Find(id);
        }

        public IEnumerable<gtin2article> GetAll()
        {
            // Returns the DbSet itself, so the table is queried again on each enumeration.
            return db.gtin2article;
        }

        /// <summary>
        /// Count filters by equipment_id, or by gtin when equipment_id is not set, as Find does.
        /// </summary>
        public long Count(IFilter filter = default(IFilter))
        {
            var detectChanges = db.Configuration.AutoDetectChangesEnabled;
            db.Configuration.AutoDetectChangesEnabled = false;
            var p = default(System.Linq.Expressions.Expression<Func<gtin2article, bool >>);
            if (filter != null)
            {
               var f = filter as Gtin2articleFilter;
                if (f.equipment_id != null)
                {
                    p = (x => x.equipment_id == f.equipment_id.Value);
                }
                else if (!String.IsNullOrEmpty(f.gtin))
                {
                    p = (x => x.gtin == f.gtin);
                }
            }

            // A null filter, or one with neither field set, counts the whole table.
            long result = p != null ? db.gtin2article.Count(p) : db.gtin2article.Count();
            db.Configuration.AutoDetectChangesEnabled = detectChanges;
            return result;
        }

        public void Update(IFilter filter, IUpdateObject uo)
        {
            throw new NotImplementedException();
        }

        public void Update(gtin2article item)
        {
            // Attaches item if it is untracked and marks every column for writing on the next
            // save.
            db.Entry(item).State = EntityState.Modified;
        }

        public IEnumerable<gtin2article> Find(IFilter filter)
        {
            var detectChanges = db.Configuration.AutoDetectChangesEnabled;
            db.Configuration.AutoDetectChangesEnabled = false;
            IQueryable<gtin2article> query = db.gtin2article;
            var f = filter as Gtin2articleFilter;
            if (f.equipment_id != null)
            {
                query = db.gtin2article.Where(s => s.equipment_id == f.equipment_id.Value);
            }
            else if (!String.IsNullOrEmpty(f.gtin))
            {
                query = db.gtin2article.Where(s => s.gtin == f.gtin);
            }
            // Every match is loaded, with no ordering and no limit.
            var result = query.ToList();
            db.Configuration.AutoDetectChangesEnabled = detectChanges;
            return result;
        }

        public void Delete(IFilter filter)
        {
            throw new NotImplementedException();
        }
    }
}
