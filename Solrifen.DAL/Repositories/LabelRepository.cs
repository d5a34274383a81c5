/*
 * Reads and writes label rows through a shared SolrifenContext, looking them up by name. The paged
 * Find and Count both treat the name as a substring, so their totals and pages agree, while the
 * unpaged Find needs the whole name to match. The query methods and GetAll turn off automatic
 * change detection on the context and leave it off. Create, Update and Delete only stage changes
 * for a later save by the caller.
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
    public class LabelRepository : IRepository<label>
    {
        private SolrifenContext db;

        public LabelRepository(SolrifenContext context)
        {
            this.db = context;
        }

        public void AddRange(IEnumerable<object> lst)
        {
            throw new NotImplementedException();
        }

        public void Create(label item)
        {
            db.label.Add(item);
        }

        public void Delete(int id)
        {
            label i = db.label.Find(id);
            if (i != null)
                db.label.Remove(i);
        }

        
        public IEnumerable<label> Find(IFilter filter)
        {
            db.Configuration.AutoDetectChangesEnabled = false;
            IQueryable<label> query = db.label;
            var f = filter as LabelFilter;
            if (!String.IsNullOrEmpty(f.name))
            {
                // This is an exact match, so a name that is only part of a label's name finds
                // nothing here, though the paged Find would match it.
                query = db.label.Where(s => s.name == f.name);
            }
          
            return query.ToList();
        }

        /// <summary>
        /// Ищет этикетки по переданному фильтру
        /// </summary>
        /// <param name="filter">Определяет как фильтровать этикетки</param>
        /// <param name="count">выходной параметр, в который будет записано общее число записей, удовлетворяющих условиям фильтрации.</param>
        /// <param name="skip">Сколько элементов из количества, удовлетворяющих условиям фильтрации, нужно пропустить. Если не указан или &lt;= 0, то элементы не пропускаются</param>
        /// <param name="pageSize">Сколько элементов извлекать (page size). Если не указан или &lt;= 0, то извлекается 10 записей.</param>
        /// <returns>Результат поиска</returns>
        public IEnumerable<label> Find(IFilter filter, out long count, int? skip = default(int?), int? pageSize = default(int?))
        {
            db.Configuration.AutoDetectChangesEnabled = false;
            IQueryable<label> query = db.label;
            var f = filter as LabelFilter;
            if (!String.IsNullOrEmpty(f.name))
            {
                query = db.label.Where(s => s.name.Contains(f.name));
            }

            count = query.Count();

            if (!pageSize.HasValue || pageSize.Value <= 0)
            {
                pageSize = 10;
            }

            // With count 4, pageSize 10 and skip 5, skip becomes 0 and all 4 labels are returned;
            // with count 40, pageSize 10 and skip 30, the last 10 come back.
            if (count <= pageSize || !skip.HasValue || skip.Value <= 0)
            {
                skip = 0;
            }

            // Names sort descending, so Z comes before A; labels with equal names have no set
            // order relative to each other across pages.
            return query
                .OrderByDescending(p => p.name)
                .Skip(skip.Value)
                .Take(pageSize.Value)
                .ToList();


        }

        public label Get(int id)
        {
            return db.label.Find(id);
        }

        /// <summary>
        /// Возвращает все этикетки
        /// </summary>
        /// <returns>Все этикетки</returns>
        public IEnumerable<label> GetAll()
        {
            db.Configuration.AutoDetectChangesEnabled = false;
            // The DbSet is returned unevaluated, so the query runs only when the caller enumerates
            // it.
            return db.label;
        }

        public long Count(IFilter filter = default(IFilter))
        {
            
            db.Configuration.AutoDetectChangesEnabled = false;
            var p = default(System.Linq.Expressions.Expression<Func<label, bool>>);
            if (filter != null)
            {
                var f = filter as LabelFilter;
                if (!String.IsNullOrEmpty(f.name))
                {
                    p = (x => x.name.Contains(f.name));
                }
            }

            // With a null filter or an empty name, every label is counted.
            return p != null ? db.label.Count(p) : db.label.Count();
        }

        public void Update(IFilter filter, IUpdateObject uo)
        {
            throw new NotImplementedException();
        }

        public void Update(label item)
        {
            // Marks the whole row for writing on the next save and attaches item if it is
            // untracked.
            db.Entry(item).State = EntityState.Modified;

        }

        public void Delete(IFilter filter)
        {
            throw new NotImplementedException();
        }
    }
}
