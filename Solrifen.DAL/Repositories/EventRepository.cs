/*
 * Reads and deletes event rows through an Entity Framework context for the event entity. Both Find
 * methods narrow the set with ApplyFilter, then order it with ApplySortOrder and, when paged,
 * slice it before loading a list; the paged Find counts the matches first. Delete builds its own
 * WHERE clause from the filter and runs a batch delete in the database at once, while Create only
 * stages an insert on the context. The read paths switch off automatic change detection on the
 * shared context. Adding in bulk, deleting by id and both updates throw NotSupportedException.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data.Entity;
using Solrifen.DAL.Interfaces;
using Solrifen.DAL.Entities;
using EntityFramework.Extensions;


/*
 *  Репозиторий событий
*/


namespace Solrifen.DAL.Repositories
{
    /// <summary>
    /// Every filtering method casts its IFilter to EventFilter with as, so any other filter type
    /// gives null and the first field read throws NullReferenceException.
    /// </summary>
    public class EventRepository : IRepository<@event>
    {
        /// <summary>
        /// The caller supplies the context and may share it. This class never calls SaveChanges, so
        /// saving added rows is left to whoever owns the context.
        /// </summary>
        private SolrifenContext db;

        public EventRepository(SolrifenContext context)
        {
            this.db = context;
        }

        /// <summary>
        /// Bulk insert is not offered here, so events must be added one at a time through Create.
        /// </summary>
        public void AddRange(IEnumerable<object> lst)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Counts every row in the event set. The filter argument is not read, so the result is the
        /// same with any filter or none.
        /// </summary>
        public long Count(IFilter filter = null)
        {
            db.Configuration.AutoDetectChangesEnabled = false;

            return db.@event.Count();
        }

        /// <summary>
        /// Only marks the entity as Added on the context, and no SQL runs until SaveChanges is
        /// called on that context.
        /// </summary>
        public void Create(@event item)
        {
            db.@event.Add(item);
        }

        /// <summary>
        /// Each branch ends in the EntityFramework.Extensions batch Delete, which issues one DELETE
        /// statement straight away, without loading entities and without waiting for SaveChanges.
        /// </summary>
        public void Delete(IFilter filter)
        {
            EventFilter f = filter as EventFilter;

            // Fields take priority in this order: description, then source_type, then event_type,
            // then date. The first one set decides the WHERE clause and later ones are ignored,
            // except that source_type together with a date deletes by both.
            // For example, description plus event_type deletes by description alone.
            if (!string.IsNullOrEmpty(f.description))
            {
                // When a description is given, only source_type can narrow the match further, and
                // event_type and date are ignored. Contains becomes a SQL LIKE that matches the
                // text anywhere in the description.
                if (f.source_type.HasValue)
                {
                    db.@event.Where(s => (s.source_type == f.source_type.Value) && (s.description.Contains(f.description))).Delete();
                }
                else
                {
                    db.@event.Where(s => (s.description.Contains(f.description))).Delete();
                }
            }
            else
            {
                // source_type on its own decides the delete only when no date is given. With a
                // date, control falls through to the date branch below.
                if (f.source_type.HasValue && string.IsNullOrEmpty(f.date))
                {
                    db.@event.Where(s => (s.source_type == f.source_type.Value)).Delete();
                }
                else if (f.event_type.HasValue && !f.source_type.HasValue)
                {
                    // This branch is reached only when source_type is empty, so event_type deletes
                    // regardless of any date: event_type plus a date deletes that type's rows on
                    // every day.
                    db.@event.Where(s => (s.event_type == f.event_type.Value)).Delete();
                }
                else
                {
                    // The date is reached only when description is empty, and either source_type
                    // is set with a date or source_type and event_type are both empty. That means
                    // the description checks nested inside can never be true here.
                    if (!string.IsNullOrEmpty(f.date))
                    {
                        // TryParseExact leaves date at DateTime.MinValue when the text is not
                        // exactly yyyy-MM-dd, so a malformed date matches only rows on that
                        // earliest day instead of throwing.
                        DateTime date = DateTime.MinValue;
                        DateTime.TryParseExact(f.date, "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.None, out date);

                        if (f.source_type.HasValue)
                        {
                            if (!string.IsNullOrEmpty(f.description))
                            {
                                // Year, month and day are compared separately so that a row
                                // matches at any time within the day. These member accesses
                                // translate to SQL, which DateTime.Date does not in LINQ to
                                // Entities.
                                db.@event.Where(s =>
                                (s.date.Year == date.Year) && (s.date.Month == date.Month) && (s.date.Day == date.Day)
                                && (s.source_type == f.source_type.Value) && (s.description.Contains(f.description))).Delete();
                            }
                            else
                            {
                                db.@event.Where(s =>
                                (s.date.Year == date.Year) && (s.date.Month == date.Month) && (s.date.Day == date.Day)
                                && (s.source_type == f.source_type.Value)).Delete();
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(f.description))
                            {
                                db.@event.Where(s =>
                                (s.date.Year == date.Year) && (s.date.Month == date.Month) && (s.date.Day == date.Day)
                                && (s.description.Contains(f.description))).Delete();
                            }
                            else
                            {
                                db.@event.Where(s =>
                                (s.date.Year == date.Year) && (s.date.Month == date.Month) && (s.date.Day == date.Day)).Delete();
                            }
                        }
                    }
                    else
                    {
                        // With no description, source_type, event_type or date, every row with a
                        // positive id is deleted, so an empty EventFilter removes all such rows.
                        db.@event.Where(s => (s.id > 0)).Delete();
                    }
                }
            }
        }

        /// <summary>
        /// Deleting a single event by key is not offered here, so use Delete with a filter instead.
        /// </summary>
        public void Delete(int id)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Each branch builds a fresh query from db.@event instead of narrowing the incoming one,
        /// which is returned unchanged only when no field applies. Priority is date, then
        /// description, then source_type, event_type and user_id, and source_id counts only beside
        /// source_type.
        /// </summary>
        private IQueryable<@event> ApplyFilter(IQueryable<@event> query, EventFilter f)
        {
            // With a date, only source_type and description can narrow further; event_type,
            // user_id and source_id are ignored, so a date plus a user_id returns every user's
            // events for that day.
            if (!string.IsNullOrEmpty(f.date))
            {
                DateTime date = DateTime.MinValue;
                DateTime.TryParseExact(f.date, "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.None, out date);

                if (f.source_type.HasValue)
                {
                    if (!string.IsNullOrEmpty(f.description))
                    {
                        query = db.@event.Where(s =>
                        (s.date.Year == date.Year) && (s.date.Month == date.Month) && (s.date.Day == date.Day)
                        && (s.source_type == f.source_type.Value) && (s.description.Contains(f.description)));
                    }
                    else
                    {
                        query = db.@event.Where(s =>
                        (s.date.Year == date.Year) && (s.date.Month == date.Month) && (s.date.Day == date.Day)
                        && (s.source_type == f.source_type.Value));
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(f.description))
                    {
                        query = db.@event.Where(s =>
                        (s.date.Year == date.Year) && (s.date.Month == date.Month) && (s.date.Day == date.Day)
                        && (s.description.Contains(f.description)));
                    }
                    else
                    {
                        query = db.@event.Where(s =>
                        (s.date.Year == date.Year) && (s.date.Month == date.Month) && (s.date.Day == date.Day));
                    }
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(f.description))
                {
                    if (f.source_type.HasValue)
                    {
                        query = db.@event.Where(s => (s.source_type == f.source_type.Value) && (s.description.Contains(f.description)));
                    }
                    else
                    {
                        query = db.@event.Where(s => (s.description.Contains(f.description)));
                    }
                }
                else
                {
                    if (f.source_type.HasValue)
                    {
                        // source_id is used only here, when source_type is set and both date and
                        // description are empty.
                        if (f.source_id.HasValue)
                        {
                            query = db.@event.Where(s => (s.source_type == f.source_type.Value) && (s.source_id == f.source_id.Value));
                        }
                        else
                        {
                            query = db.@event.Where(s => (s.source_type == f.source_type.Value));
                        }
                    }
                    else if (f.event_type.HasValue)
                    {
                        query = db.@event.Where(s => (s.event_type == f.event_type.Value));
                    }
                    else if (f.user_id.HasValue)
                    {
                        // user_id applies only when date, description, source_type and event_type
                        // are all empty.
                        query = db.@event.Where(s => (s.user_id == f.user_id.Value));
                    }
                }
            }
            return query;
        }

        /// <summary>
        /// Only the first sort flag that is true applies. With no flag set, a paged input is taken
        /// in id order and an unpaged one comes back unsorted. Any direction other than
        /// "asc", including null, sorts descending.
        /// </summary>
        private IQueryable<@event> ApplySortOrder(IQueryable<@event> query, EventFilter f, int? skip = null, int? pageSize = null)
        {
            // Because result starts as the input, an unpaged call with no sort flag returns the
            // query as passed, in whatever order the database yields.
            IQueryable<@event> result = query;

            // Paging happens only when skip and pageSize both have values. If only one is given it
            // is ignored and the whole ordered query is returned.
            if (f.sort_by_date.HasValue && f.sort_by_date.Value)
            {
                if (f.direction == "asc")
                {
                    if (skip.HasValue && pageSize.HasValue)
                    {
                        result = query.OrderBy(p => p.date).Skip(skip.Value).Take(pageSize.Value);
                    }
                    else
                    {
                        result = query.OrderBy(p => p.date);
                    }
                }
                else
                {
                    if (skip.HasValue && pageSize.HasValue)
                    {
                        result = query.OrderByDescending(p => p.date).Skip(skip.Value).Take(pageSize.Value);
                    }
                    else
                    {
                        result = query.OrderByDescending(p => p.date);
                    }
                }
            }
            else if (f.sort_by_source_type.HasValue && f.sort_by_source_type.Value)
            {
                if (f.direction == "asc")
                {
                    if (skip.HasValue && pageSize.HasValue)
                    {
                        result = query.OrderBy(p => p.source_type.Value).Skip(skip.Value).Take(pageSize.Value);
                    }
                    else
                    {
                        result = query.OrderBy(p => p.source_type.Value);
                    }
                }
                else
                {
                    if (skip.HasValue && pageSize.HasValue)
                    {
                        result = query.OrderByDescending(p => p.source_type.Value).Skip(skip.Value).Take(pageSize.Value);
                    }
                    else
                    {
                        result = query.OrderByDescending(p => p.source_type.Value);
                    }
                }
            }
            else if (f.sort_by_event_type.HasValue && f.sort_by_event_type.Value)
            {
                if (f.direction == "asc")
                {
                    if (skip.HasValue && pageSize.HasValue)
                    {
                        result = query.OrderBy(p => p.event_type).Skip(skip.Value).Take(pageSize.Value);
                    }
                    else
                    {
                        result = query.OrderBy(p => p.event_type);
                    }
                }
                else
                {
                    if (skip.HasValue && pageSize.HasValue)
                    {
                        result = query.OrderByDescending(p => p.event_type).Skip(skip.Value).Take(pageSize.Value);
                    }
                    else
                    {
                        result = query.OrderByDescending(p => p.event_type);
                    }
                }
            }
            else if (f.sort_by_description.HasValue && f.sort_by_description.Value)
            {
                if (f.direction == "asc")
                {
                    if (skip.HasValue && pageSize.HasValue)
                    {
                        result = query.OrderBy(p => p.description).Skip(skip.Value).Take(pageSize.Value);
                    }
                    else
                    {
                        result = query.OrderBy(p => p.description);
                    }
                }
                else
                {
                    if (skip.HasValue && pageSize.HasValue)
                    {
                        result = query.OrderByDescending(p => p.description).Skip(skip.Value).Take(pageSize.Value);
                    }
                    else
                    {
                        result = query.OrderByDescending(p => p.description);
                    }
                }
            }
            else if (f.sort_by_user.HasValue && f.sort_by_user.Value)
            {
                if (f.sort_by_user.Value)
                {
                    if (f.direction == "asc")
                    {
                        if (skip.HasValue && pageSize.HasValue)
                        {
                            result = query.OrderBy(p => p.user_id).Skip(skip.Value).Take(pageSize.Value);
                        }
                        else
                        {
                            result = query.OrderBy(p => p.user_id);
                        }
                    }
                    else
                    {
                        if (skip.HasValue && pageSize.HasValue)
                        {
                            result = query.OrderByDescending(p => p.user_id).Skip(skip.Value).Take(pageSize.Value);
                        }
                        else
                        {
                            result = query.OrderByDescending(p => p.user_id);
                        }
                    }
                }
            }
            else if (skip.HasValue && pageSize.HasValue)
            {
                // Ordering by id gives Skip a stable order, so consecutive pages neither repeat
                // nor miss rows when no sort flag is set.
                result = query.OrderBy(p => p.id).Skip(skip.Value).Take(pageSize.Value);
            }

            return result;
        }

        /// <summary>
        /// The unpaged search filters, sorts if a flag is set, and loads every match into a list,
        /// so a broad or empty filter loads the whole table.
        /// </summary>
        public IEnumerable<@event> Find(IFilter filter)
        {
            // Turning off change detection speeds up the read. The setting stays on the shared
            // context, because this class never turns it back on.
            db.Configuration.AutoDetectChangesEnabled = false;

            var query = db.@event as IQueryable<@event>;
            EventFilter f = filter as EventFilter;

            query = ApplyFilter(query, f);

            query = ApplySortOrder(query, f);

            return query.ToList();
        }

        /// <summary>
        /// count holds the number of rows that match the filter before paging, so callers can work
        /// out page totals. skip is a row offset, not a page number.
        /// </summary>
        public IEnumerable<@event> Find(IFilter filter, out long count, int? skip = null, int? pageSize = null)
        {
            db.Configuration.AutoDetectChangesEnabled = false;

            var query = db.@event as IQueryable<@event>;
            EventFilter f = filter as EventFilter;

            query = ApplyFilter(query, f);

            count = query.Count();

            // A null, zero or negative pageSize becomes 10.
            if (!pageSize.HasValue || (pageSize.Value <= 0))
            {
                pageSize = 10;
            }

            // With 25 matches, pageSize 10 and skip 20, skip is kept and rows 21 to 25 come back.
            // With 8 matches and skip 20, skip resets to 0 and all 8 come back. A skip past the
            // end, such as 30 of 25, is kept and yields an empty list.
            if ((count <= pageSize) || !skip.HasValue || (skip.Value <= 0))
            {
                skip = 0;
            }

            // Paging is applied after ordering, because LINQ to Entities needs OrderBy before Skip.
            // With no sort flag, the page is taken in id order.
            query = ApplySortOrder(query, f, skip, pageSize);

            return query.ToList();
        }

        /// <summary>
        /// DbSet.Find looks in the context's tracked entities first and queries the database only
        /// when none matches. It returns null when no event has this key.
        /// </summary>
        public @event Get(int id)
        {
            return db.@event.Find(id);
        }

        /// <summary>
        /// Returns the DbSet itself, so nothing runs until it is enumerated, each enumeration
        /// queries again, and callers can compose further LINQ on it.
        /// </summary>
        public IEnumerable<@event> GetAll()
        {
            return db.@event;
        }

        /// <summary>
        /// Both update forms throw, so events can be created, read and deleted here but not
        /// changed.
        /// </summary>
        public void Update(@event item)
        {
            throw new NotSupportedException();
        }

        public void Update(IFilter filter, IUpdateObject uo)
        {
            throw new NotSupportedException();
        }
    }
}
