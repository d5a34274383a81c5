/*
 * Gives data access to counterparty rows through a SolrifenContext that is handed in and shared,
 * so Create, Update and Delete only stage changes and nothing reaches the database until whoever
 * owns that context saves it. Simple lookups go straight to the counterparty set. The filter-based
 * Count and Find build one query: ApplyFilter narrows it by a single text field, and
 * ApplySortOrder orders it and, when both skip and page size are given, cuts out one page. The
 * paged Find counts the filtered rows before paging, so the caller gets the total number of
 * matches along with one page.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq.Expressions;
using Solrifen.DAL.Interfaces;
using AutoMapper;


namespace Solrifen.DAL.Repositories
{
    /// <summary>
    /// Implements the generic repository contract for counterparty entities. Every method works on
    /// the context passed in, and the class neither creates nor disposes that context.
    /// </summary>
    public class CounterpartyRepository : IRepository<Entities.counterparty>
    {
        /// <summary>
        /// Belongs to the caller that built this repository. Entities added, removed or marked here
        /// stay pending in it until SaveChanges runs on it.
        /// </summary>
        private readonly Entities.SolrifenContext db;


        public CounterpartyRepository(Entities.SolrifenContext context)
        {
            this.db = context;
        }

#region interface IRepository<Counterparty> Members

        /// <summary>
        /// Returns the DbSet itself rather than a list, so each enumeration sends a fresh query.
        /// Because the return type is IEnumerable, any further LINQ calls on the result run in
        /// memory after every row has been loaded.
        /// </summary>
        public IEnumerable<Entities.counterparty> GetAll()
        {
            return db.counterparty;
        }

        /// <summary>
        /// DbSet.Find looks among the entities the context already tracks first and queries the
        /// database only on a miss. An id with no row gives null.
        /// </summary>
        public Entities.counterparty Get(int id)
        {
            return db.counterparty.Find(id);
        }

        /// <summary>
        /// Only marks the entity as Added; the INSERT happens when the shared context is saved.
        /// </summary>
        public void Create(Entities.counterparty v)
        {
            db.counterparty.Add(v);
        }

        /// <summary>
        /// Attaches the entity if the context does not track it yet and marks every property as
        /// modified. The next save therefore writes all columns, including ones that did not
        /// change.
        /// </summary>
        public void Update(Entities.counterparty v)
        {
            db.Entry(v).State = EntityState.Modified;
        }

        /// <summary>
        /// ToList runs the query at once, so the predicate is translated to SQL and may use only
        /// expressions the provider can translate. The returned list does not follow later database
        /// edits.
        /// </summary>
        public IEnumerable<Entities.counterparty> Find(Expression<Func<Entities.counterparty, Boolean>> predicate)
        {
            return db.counterparty.Where(predicate).ToList();
        }

        public void Delete(int id)
        {
            // Uses the same tracked-first lookup as Get. An unknown id leaves the context
            // unchanged and raises no error.
            Entities.counterparty v = db.counterparty.Find(id);
            if (v != null)
                db.counterparty.Remove(v);
        }

        public void AddRange(IEnumerable<object> lst)
        {
            throw new NotImplementedException();
        }

        public long Count(IFilter filter)
        {
            // A null filter, or a filter of another type, fails the cast and the whole table is
            // counted. Otherwise the count uses the same single-field filter as Find, with no
            // paging.
            var f = filter as CounterpartyFilter;
            return f == null ? db.counterparty.Count() : ApplyFilter(db.counterparty, f).Count();
        }

        public IEnumerable<Entities.counterparty> Find(IFilter filter, out long count, int? skip = null, int? pageSize = null)
        {
            // This setting is switched off only while the query runs and is then restored on the
            // shared context, so later edits to tracked entities are still picked up by Save.
            bool autoDetect = db.Configuration.AutoDetectChangesEnabled;
            db.Configuration.AutoDetectChangesEnabled = false;
            IQueryable<Entities.counterparty> query = db.counterparty;
            // A null filter, or one of another type, leaves f null, and ApplyFilter then throws,
            // so callers must pass a CounterpartyFilter.
            CounterpartyFilter f = filter as CounterpartyFilter;

#region filter
            query = ApplyFilter(query, f);
#endregion

            // The total is taken from the filtered query before any Skip or Take, so it counts
            // every match, not just the rows on the page.
            count = query.Count();

            // After these two steps both skip and pageSize always have values, so ApplySortOrder
            // always pages here. Example: with count 25, pageSize 10 and skip 20, skip stays 20
            // and rows 21 to 25 come back. With count 8 and skip 5, skip resets to 0 and all 8
            // rows come back. A pageSize of 0 becomes 10.
            if (!pageSize.HasValue || pageSize.Value <= 0)
                pageSize = 10; // defaul page Size
            if (count <= pageSize.Value || !skip.HasValue || skip.Value <= 0)
                skip = 0; // без paging вообще

            // Paging is applied inside a sort branch. If no sort flag is set, the page is taken in
            // id order.
            query = ApplySortOrder(query, f, skip, pageSize);
            // ToList runs the query while change detection is off, but the loaded entities are
            // still tracked by the shared context.
            List<Entities.counterparty> result = query.ToList();
            db.Configuration.AutoDetectChangesEnabled = autoDetect;
            return result;
        }

        /// <summary>
        /// Applies one text condition, taken from the first non-empty field in the order name, inn,
        /// address, identifier, kpp; any later fields are ignored. With strict set the match is
        /// exact equality, otherwise a substring match through Contains. For example, an empty name
        /// and an inn of "77" without strict keeps the rows whose inn contains "77". When every
        /// field is empty, the query comes back unchanged. f must not be null.
        /// </summary>
        private IQueryable<Entities.counterparty> ApplyFilter(IQueryable<Entities.counterparty> query, CounterpartyFilter f)
        {
            if (!string.IsNullOrEmpty(f.name))
            {
                if (f.strict)
                    query = db.counterparty.Where(s => f.name == s.name);
                else
                    query = db.counterparty.Where(s => s.name.Contains(f.name));
            }
            else if (!string.IsNullOrEmpty(f.inn))
            {
                if (f.strict)
                    query = db.counterparty.Where(s => f.inn == s.inn);
                else
                    query = db.counterparty.Where(s => s.inn.Contains(f.inn));
            }
            else if (!string.IsNullOrEmpty(f.address))
            {
                if (f.strict)
                    query = db.counterparty.Where(s => f.address == s.address);
                else
                    query = db.counterparty.Where(s => s.address.Contains(f.address));
            }
            else if (!string.IsNullOrEmpty(f.identifier))
            {
                if (f.strict)
                    query = db.counterparty.Where(s => f.identifier == s.identifier);
                else
                    query = db.counterparty.Where(s => s.identifier.Contains(f.identifier));
            }
            else if (!string.IsNullOrEmpty(f.kpp))
            {
				if (f.strict)
					query = db.counterparty.Where(s => f.kpp == s.kpp);
                else
					query = db.counterparty.Where(s => s.kpp.Contains(f.kpp));
			}

            return query;
        }

        /// <summary>
        /// Picks one sort key from the first set flag in the order name, inn, address, identifier,
        /// kpp, form, and direction_asc chooses ascending or descending. Skip and Take are added
        /// only when both skip and pageSize have values, and they always follow an OrderBy.
        /// </summary>
        private IQueryable<Entities.counterparty> ApplySortOrder(IQueryable<Entities.counterparty> query, CounterpartyFilter f, int? skip = null, int? pageSize =null)
        {
            IQueryable<Entities.counterparty> sorted_query = query;

            if (f.sort_by_name)
            {
                if (f.direction_asc == true)
                {
                    if (skip.HasValue && pageSize.HasValue)
                        sorted_query = query.OrderBy(p => p.name).Skip(skip.Value).Take(pageSize.Value);
                    else
                        sorted_query = query.OrderBy(p => p.name);
                }
                else
                {
                    if (skip.HasValue && pageSize.HasValue)
                        sorted_query = query.OrderByDescending(p => p.name).Skip(skip.Value).Take(pageSize.Value);
                    else
                        sorted_query = query.OrderByDescending(p => p.name);
                }
            }
            else if (f.sort_by_inn)
            {
                if (f.direction_asc == true)
                {
                    if (skip.HasValue && pageSize.HasValue)
                        sorted_query = query.OrderBy(p => p.inn).Skip(skip.Value).Take(pageSize.Value);
                    else
                        sorted_query = query.OrderBy(p => p.inn);
                }
                else
                {
                    if (skip.HasValue && pageSize.HasValue)
                        sorted_query = query.OrderByDescending(p => p.inn).Skip(skip.Value).Take(pageSize.Value);
                    else
                        sorted_query = query.OrderByDescending(p => p.inn);
                }
            }
            else if (f.sort_by_address)
            {
                if (f.direction_asc == true)
                {
                    if (skip.HasValue && pageSize.HasValue)
                        sorted_query = query.OrderBy(p => p.address).Skip(skip.Value).Take(pageSize.Value);
                    else
                        sorted_query = query.OrderBy(p => p.address);
                }
                else
                {
                    if (skip.HasValue && pageSize.HasValue)
                        sorted_query = query.OrderByDescending(p => p.address).Skip(skip.Value).Take(pageSize.Value);
                    else
                        sorted_query = query.OrderByDescending(p => p.address);
                }
            }
            else if (f.sort_by_identifier)
            {
                if (f.direction_asc == true)
                {
                    if (skip.HasValue && pageSize.HasValue)
                        sorted_query = query.OrderBy(p => p.identifier).Skip(skip.Value).Take(pageSize.Value);
                    else
                        sorted_query = query.OrderBy(p => p.identifier);
                }
                else
                {
                    if (skip.HasValue && pageSize.HasValue)
                        sorted_query = query.OrderByDescending(p => p.identifier).Skip(skip.Value).Take(pageSize.Value);
                    else
                        sorted_query = query.OrderByDescending(p => p.identifier);
                }
            }
            else if (f.sort_by_kpp)
            {
				if (f.direction_asc)
				{
					if (skip.HasValue && pageSize.HasValue)
						sorted_query = query.OrderBy(p => p.kpp).Skip(skip.Value).Take(pageSize.Value);
					else
						sorted_query = query.OrderBy(p => p.kpp);
				}
				else
				{
					if (skip.HasValue && pageSize.HasValue)
						sorted_query = query.OrderByDescending(p => p.kpp).Skip(skip.Value).Take(pageSize.Value);
					else
						sorted_query = query.OrderByDescending(p => p.kpp);
				}
			}
			else if (f.sort_by_form)
            {
                if (f.direction_asc == true)
                {
                    if (skip.HasValue && pageSize.HasValue)
                        sorted_query = query.OrderBy(p => p.form).Skip(skip.Value).Take(pageSize.Value);
                    else
                        sorted_query = query.OrderBy(p => p.form);
                }
                else
                {
                    if (skip.HasValue && pageSize.HasValue)
                        sorted_query = query.OrderByDescending(p => p.form).Skip(skip.Value).Take(pageSize.Value);
                    else
                        sorted_query = query.OrderByDescending(p => p.form);
                }
            }
            else if (skip.HasValue && pageSize.HasValue)
            {
                // Ordering by id gives Skip the sorted input that LINQ to Entities requires before
                // it will translate Skip.
                sorted_query = query.OrderBy(p => p.id).Skip(skip.Value).Take(pageSize.Value);
            }

            return sorted_query;
        }


        /// <summary>
        /// Same filter and sort as the paged overload, but with no count and no paging. It has the
        /// same null-filter precondition and restores AutoDetectChangesEnabled in the same way.
        /// </summary>
        public IEnumerable<Entities.counterparty> Find(IFilter filter)
        {
            bool autoDetect = db.Configuration.AutoDetectChangesEnabled;
            db.Configuration.AutoDetectChangesEnabled = false;
            IQueryable<Entities.counterparty> query = db.counterparty;
            CounterpartyFilter f = filter as CounterpartyFilter;

#region filter
            query = ApplyFilter(query, f);
#endregion
            // No skip or page size is passed, so no Skip or Take is added. Without a sort flag,
            // the rows come back in whatever order the database returns them.
            query = ApplySortOrder(query, f);

            List<Entities.counterparty> result = query.ToList();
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
        #endregion

    }
}
