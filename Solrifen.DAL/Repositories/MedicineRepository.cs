/*
 * Wraps the medicine table of a SolrifenContext in an IRepository. Reads run at once or return a
 * query, while Create, Update, Delete and AddRange only stage changes on the context, which take
 * effect when that context is saved. Both Find overloads narrow by an exact gtin or, failing that,
 * by a name substring. The paged overload also returns the total count and a page sorted by name
 * descending, and Delete by filter reuses the unpaged Find.
 */
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solrifen.DAL.Repositories
{
    public class MedicineRepository : IRepository<medicine>
    {
        /// <summary>
        /// Supplied by the caller through the constructor and never disposed here.
        /// </summary>
        private SolrifenContext db;

        public MedicineRepository(SolrifenContext context)
        {
            db = context;
        }

        public void Create(medicine item)
        {
            db.medicine.Add(item);
        }

        public void Delete(int id)
        {
            // Find checks entities the context already tracks before querying the database; an
            // unknown id leaves nothing staged.
            medicine item = db.medicine.Find(id);
            if (item != null)
            {
                db.medicine.Remove(item);
            }
        }

        public IEnumerable<medicine> Find(IFilter filter)
        {
            // Turning off change detection lasts for the context's lifetime; the unit of work's
            // Save detects changes itself.
            db.Configuration.AutoDetectChangesEnabled = false;

            IQueryable<medicine> _medicines = db.medicine;
            var medicineFilter = filter as MedicineFilter;

            // gtin takes precedence: with both set the name is ignored, and with neither set every
            // medicine is returned.
            if (!string.IsNullOrEmpty(medicineFilter.gtin))
            {
                _medicines = db.medicine.Where(s => s.gtin == medicineFilter.gtin);
            }
            else if (!string.IsNullOrEmpty(medicineFilter.name))
            {
                _medicines = db.medicine.Where(s => s.name.Contains(medicineFilter.name));
            }

            return _medicines.ToList();
        }

        public IEnumerable<medicine> Find(IFilter filter, out long count, int? skip = default(int?), int? pageSize = default(int?))
        {
            db.Configuration.AutoDetectChangesEnabled = false;

            IQueryable<medicine> _medicines = db.medicine;
            var medicineFilter = filter as MedicineFilter;

            if (!string.IsNullOrEmpty(medicineFilter.gtin))
            {
                _medicines = db.medicine.Where(s => s.gtin == medicineFilter.gtin);
            }
            else if (!string.IsNullOrEmpty(medicineFilter.name))
            {
                _medicines = db.medicine.Where(s => s.name.Contains(medicineFilter.name));
            }

            // The count covers every match, not just the returned page.
            count = _medicines.Count();

            if (!pageSize.HasValue || pageSize <= 0)
            {
                pageSize = 10;
            }

            // Example: count 8, pageSize 10 and skip 20 give skip 0 and all 8 rows; with count 30
            // a skip of 40 passes through and yields an empty page.
            if (count <= pageSize || !skip.HasValue || skip <= 0)
            {
                skip = 0;
            }

            return _medicines
                .OrderByDescending(p => p.name)
                .Skip(skip.Value)
                .Take(pageSize.Value)
                .ToList();
        }

        /// <summary>
        /// Get medicine simple
        /// </summary>
        public medicine Get(int id)
        {
            return db.medicine.Find(id);
        }

        public IEnumerable<medicine> GetAll()
        {
            db.Configuration.AutoDetectChangesEnabled = false;
            // Returns the set itself rather than a list, so each enumeration queries the database
            // again.
            return db.medicine;
        }

        public long Count(IFilter filter = null) {
            db.Configuration.AutoDetectChangesEnabled = false;
            System.Linq.Expressions.Expression < Func<medicine, bool> > query = null;
            if (filter != null)
            {
                var medicineFilter = filter as MedicineFilter;
                // Only the name narrows this count; a gtin in the filter is not applied.
                if (!string.IsNullOrEmpty(medicineFilter.name))
                {
                    query = x => x.name.Contains(medicineFilter.name);
                }
            }
            return query != null ? db.medicine.Count(query) : db.medicine.Count();
        }

        public void Update(medicine item)
        {
            // Attaches the item if it is not tracked and marks every property as changed, so the
            // whole row is written on save.
            db.Entry(item).State = System.Data.Entity.EntityState.Modified;
        }

        public void AddRange(IEnumerable<object> lst)
        {
            // Cast throws InvalidCastException when it reaches an element that is not a medicine.
            db.medicine.AddRange(lst.Cast<medicine>());
        }

        public void Delete(IFilter filter)
        {
            // Loads the matching rows first, then marks each one for removal.
            db.medicine.RemoveRange(Find(filter));
        }

        public void Update(IFilter filter, IUpdateObject uo)
        {
            // There is no update object for medicines.
            throw new NotSupportedException();
        }
    }
}
