/*
 * Reads and writes fns_file rows through a shared SolrifenContext, with filtered, sorted and paged
 * lookups. Both filter-based Find overloads first pass the filter through ApplyFilter, which picks
 * one of four Filter methods. They then pass the result through ApplySortOrder, which adds the
 * ordering and the Skip/Take. Create, Update and Delete only stage changes on the context; nothing
 * here calls SaveChanges, so the caller commits. Both Find overloads switch off automatic change
 * detection on the context and leave it off for later calls on that context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;
using System.Data.Entity;
using System.Data;

namespace Solrifen.DAL.Repositories
{
    public class FnsFileRepository : IRepository<fns_file>
    {
        private SolrifenContext db;

        public FnsFileRepository(SolrifenContext context)
        {
            this.db = context;
        }

       
        /// <summary>
        /// Returns the DbSet itself rather than a list, so each enumeration runs a fresh query
        /// against the table.
        /// </summary>
        public IEnumerable<fns_file> GetAll()
        {
            return db.fns_file;
        }

        public fns_file Get(int id)
        {
            return db.fns_file.Find(id);
        }

        public void Create(fns_file v)
        {

            db.fns_file.Add(v);
        }

        public void Update(fns_file v)
        {
            // Marking the entity Modified attaches it if the context was not tracking it, and
            // makes the next save write every column.
            db.Entry(v).State = EntityState.Modified;
        }

        public IEnumerable<fns_file> Find(Expression<Func<fns_file, Boolean>> predicate)
        {
            return db.fns_file.Where(predicate).ToList();
        }

        public void Delete(int id)
        {
            fns_file i = db.fns_file.Find(id);
            if (i != null)
                db.fns_file.Remove(i);
        }

        public void AddRange(IEnumerable<object> lst)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Counts the rows matching the filter; a filter that is not an FnsFileFilter counts every
        /// row in fns_file.
        /// </summary>
        public long Count(IFilter filter)
        {
            var f = filter as FnsFileFilter;
            if (f == null)
                return db.fns_file.Count();
            // Uses the same ApplyFilter precedence as Find, so this count matches the rows Find
            // pages through.
            return ApplyFilter(db.fns_file, f).Count();
        }

        public IEnumerable<fns_file> Find(IFilter filter, out long count, int? skip = default(int?), int? pageSize = default(int?))
        {
            db.Configuration.AutoDetectChangesEnabled = false;
            IQueryable<fns_file> query = db.fns_file;
            var f = filter as FnsFileFilter;
             
            query = ApplyFilter(query, f);

            // The total is taken after filtering but before paging, so count reports every
            // matching row, not the size of the returned page.
            count = query.Count();

            if (!pageSize.HasValue || pageSize.Value <= 0)
            {
                // A missing, zero or negative page size falls back to 10 rows.
                pageSize = 10;
            }

            // With count 8 and pageSize 10, skip is reset to 0 and the single page is returned.
            // With count 25, pageSize 10 and skip 20, skip is kept and rows 21 to 25 come back,
            // while skip 30 gives an empty list.
            if (count <= pageSize || !skip.HasValue || skip.Value <= 0)
            {
                skip = 0;
            }

            // Skip and Take are applied inside a sort branch; with no sort flag set the page is
            // taken in id order.
            query = ApplySortOrder(query, f, skip, pageSize);

            return query.ToList() ;
        }

        /// <summary>
        /// Only the first criterion that is set applies, in the order file, status list, document
        /// id, status. Status is combined with file or document id but ignored when a status list
        /// is given, so file "abc" with status 2 keeps rows whose file contains "abc" and whose
        /// status is 2. The branches build on db.fns_file rather than on the query argument, so any
        /// condition already on query is dropped; with no criterion set, query is returned
        /// unchanged.
        /// </summary>
        private IQueryable<fns_file> ApplyFilter(IQueryable<fns_file> query, FnsFileFilter f)
        {
            if ((!String.IsNullOrEmpty(f.file)))
            {
                query = FilterByFile(f);
            }
            else if ((f.status_list != null && f.status_list.Count > 0))
            {
                query = FilterByStatusList(f); 
            }
            else if (f.fns_document_id.HasValue)
            {
                query = this.FilterByRegistrationId(f);
            }
            else if (f.status.HasValue)
            {
                query = this.FilterByStatus(f);
            }

            return query;
        }

        private IQueryable<fns_file> FilterByFile(FnsFileFilter f)
        {
            IQueryable<fns_file> q;
            if (f.status.HasValue)
            {
                // Entity Framework turns Contains into a substring match in SQL, so "abc" matches
                // any file name with abc anywhere in it.
                q = db.fns_file.Where(s => s.file.Contains(f.file) && s.status == f.status.Value);
            }
            else
            {
                q = db.fns_file.Where(s => s.file.Contains(f.file));
            }

            return q;
        }

        private IQueryable<fns_file> FilterByStatus (FnsFileFilter f)
        {

            return db.fns_file.Where(s => s.status == f.status.Value);
        }

        private IQueryable<fns_file> FilterByRegistrationId(FnsFileFilter f)
        {
            IQueryable<fns_file> q;
            if (f.status.HasValue)
            {
                q = db.fns_file.Where(s => s.fns_document_id == f.fns_document_id && s.status == f.status.Value);
            }
            else
            {
                q = db.fns_file.Where(s => s.fns_document_id == f.fns_document_id);
            }

            return q;
        }

        private IQueryable<fns_file> FilterByStatusList(FnsFileFilter f)
        {
                // The list becomes a membership test inside the query, so one database call covers
                // every listed status; no other filter field is combined here.
                return db.fns_file.Where(s => f.status_list.Contains(s.status.Value));
        }


        /// <summary>
        /// Sort by status takes priority over sort by name, and with neither the page is taken in
        /// id order. Paging is applied only when both skip and pageSize have values.
        /// </summary>
        private IQueryable<fns_file> ApplySortOrder(IQueryable<fns_file> query, FnsFileFilter f, int? skip = default(int?), int? pageSize = default(int?))
        {
            IQueryable<fns_file> q = query;
            if (f.sort_by_status.HasValue && f.sort_by_status.Value)
            {
                // Direction is compared in C# with case-sensitive equality, so only exactly "asc"
                // sorts ascending; "ASC", null or any other value sorts descending.
                if (f.direction == "asc")
                {
                    // The paged Find always sets both skip and pageSize before calling, so this
                    // condition only matters for the unpaged Find, which passes null for both.
                    if (skip.HasValue && pageSize.HasValue)
                    {
                        q = query.OrderBy(p => p.status).Skip(skip.Value).Take(pageSize.Value);
                    }
                    else
                    {
                        q = query.OrderBy(p => p.status);
                    }
                }
                else
                {
                    if (skip.HasValue && pageSize.HasValue)
                    {
                        q = query.OrderByDescending(p => p.status).Skip(skip.Value).Take(pageSize.Value);
                    }
                    else
                    {
                        q = query.OrderByDescending(p => p.status);
                    }
                }
            }

            else if (f.sort_by_name.HasValue && f.sort_by_name.Value)
            {
                if (f.sort_by_name.Value)
                {
                    if (f.direction == "asc")
                    {
                        if (skip.HasValue && pageSize.HasValue)
                        {
                            q = query.OrderBy(p => p.file).Skip(skip.Value).Take(pageSize.Value);
                        }
                        else
                        {
                            q = query.OrderBy(p => p.file);
                        }
                    }
                    else
                    {
                        if (skip.HasValue && pageSize.HasValue)
                        {
                            q = query.OrderByDescending(p => p.file).Skip(skip.Value).Take(pageSize.Value);
                        }
                        else
                        {
                            q = query.OrderByDescending(p => p.file);
                        }
                    }
                }
            }
            else if (skip.HasValue && pageSize.HasValue)
            {
                // Entity Framework accepts Skip only on ordered input, which is why paging without
                // a sort flag still orders by id.
                q = query.OrderBy(p => p.id).Skip(skip.Value).Take(pageSize.Value);
            }


            // In the unpaged call with no sort flag, the query comes back with no ordering, so
            // rows arrive in whatever order the database returns them.
            return q;

        }

        public IEnumerable<fns_file> Find(IFilter filter)
        {
            db.Configuration.AutoDetectChangesEnabled = false;
            IQueryable<fns_file> query = db.fns_file;
            var f = filter as FnsFileFilter;

            query = ApplyFilter(query, f);
            query = ApplySortOrder(query, f, default(int?), default(int?));

            return query.ToList();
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
