/*
 * Counts rows of the sn set and totals them by period for statistics, reading through one
 * SolrifenContext. Count and the first Find filter the same way: nothing is filtered unless both
 * minDate and maxDate are set, and a single status takes precedence over a status list. Find turns
 * matching rows into StatisticsItem totals per hour, day or month. The paged Find slices that
 * result and reports how many groups there were.
 */
using AutoMapper;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solrifen.DAL.Repositories
{
    public class StatisticsRepository : IRepository<StatisticsItem>
    {
        private SolrifenContext db;
        private IMapper mapper;

        /// <summary>
        /// Only the context is stored; the query methods read it on each call.
        /// </summary>
        public StatisticsRepository(SolrifenContext context)
        {
            db = context;
        }

        public long Count(IFilter filter = null)
        {
            // Change detection is switched off on the context and not switched back on, so the
            // setting stays off for any later user of the same context.
            db.Configuration.AutoDetectChangesEnabled = false;
            // The predicate stays null unless both dates are set. A filter that carries only a
            // status therefore counts every row of sn.
            System.Linq.Expressions.Expression<Func<sn, bool>> expr = null;
            if (filter != null)
            {
                StatisticsFilter f = filter as StatisticsFilter;
                if (f.minDate != null && f.maxDate != null)
                {
                    // Both date bounds are inclusive, and status is checked before statusList.
                    // With status 3 and statusList {1,2}, only status 3 rows are counted. This
                    // counts raw rows, not the period groups that the paged Find counts.
                    if (f.status != null) expr = x => x.date >= f.minDate.Value && x.date <= f.maxDate.Value && x.status == f.status.Value;
                    else if (f.statusList != null && f.statusList.Count() > 0) expr = x => x.date >= f.minDate.Value && x.date <= f.maxDate.Value && f.statusList.Contains(x.status);
                    else expr = x => x.date >= f.minDate.Value && x.date <= f.maxDate.Value;
                }
            }
            
            return expr == null ? db.sn.Count() : db.sn.Count(expr);
        }

        public IEnumerable<StatisticsItem> Find(IFilter filter)
        {
            db.Configuration.AutoDetectChangesEnabled = false;
            IList<StatisticsItem> lst = null;
            StatisticsFilter f = filter as StatisticsFilter;
            // If either date is missing, or none of the grouping flags is set, lst stays null. The
            // paged Find turns that null into an empty list.
            if (f.minDate != null && f.maxDate != null)
            {
                // groupByHour is tested first, then groupByDay, then groupByMonth, so the first
                // set flag decides the grouping.
                if (f.status != null)
                {
                    // Only the date parts and status are selected in the query. ToList brings them
                    // into memory, where the grouping and the DateTime construction run. Status is
                    // part of the key, so each status gets its own item per hour. Example: status
                    // 1 at 10:05 and 10:40 plus status 2 at 10:50 give (10:00, status 1, count 2)
                    // and (10:00, status 2, count 1).
                    if (f.groupByHour) lst = db.sn.Where(x => x.date >= f.minDate.Value && x.date <= f.maxDate.Value && x.status == f.status.Value).Select(x => new { Year = x.date.Year, Month = x.date.Month, Day = x.date.Day, Hour = x.date.Hour, Status = x.status }).ToList().
                            GroupBy(x => new { Year = x.Year, Month = x.Month, Day = x.Day, Hour = x.Hour, Status = x.Status }).
                            AsEnumerable().
                            Select(x => new StatisticsItem{ date = new DateTime(x.Key.Year, x.Key.Month, x.Key.Day, x.Key.Hour, 0,0), count = x.Count(), status = x.Key.Status}).
                            ToList();
                    else if (f.groupByDay) lst = db.sn.Where(x => x.date >= f.minDate.Value && x.date <= f.maxDate.Value && x.status == f.status.Value).Select(x => new { Year = x.date.Year, Month = x.date.Month, Day = x.date.Day, Status = x.status}).ToList().
                            GroupBy(x => new { Year = x.Year, Month = x.Month, Day = x.Day, Status = x.Status }).
                            AsEnumerable().
                            Select(x => new StatisticsItem { date = new DateTime(x.Key.Year, x.Key.Month, x.Key.Day), count = x.Count(), status = x.Key.Status }).
                            ToList();
                    else if (f.groupByMonth) lst = db.sn.Where(x => x.date >= f.minDate.Value && x.date <= f.maxDate.Value && x.status == f.status.Value).Select(x => new { Year = x.date.Year, Month = x.date.Month, Status = x.status }).ToList().
                            GroupBy(x => new { Year = x.Year, Month = x.Month, Status = x.Status }).
                            AsEnumerable().
                            Select(x => new StatisticsItem { date = new DateTime(x.Key.Year, x.Key.Month, 1), count = x.Count(), status = x.Key.Status }).
                            ToList();
                }
                else
                {
                    // Status is selected here but left out of the group key, so all listed
                    // statuses merge into one count per period and each item's status keeps its
                    // default. Example: status 1 at 10:05 and status 2 at 10:50 give a single
                    // (10:00, count 2).
                    if (f.statusList != null && f.statusList.Count() > 0)
                    {
                        if (f.groupByHour) lst = db.sn.Where(x => x.date >= f.minDate.Value && x.date <= f.maxDate.Value && f.statusList.Contains(x.status)).Select(x => new { Year = x.date.Year, Month = x.date.Month, Day = x.date.Day, Hour = x.date.Hour, Status = x.status }).ToList().
                            GroupBy(x => new { Year = x.Year, Month = x.Month, Day = x.Day, Hour = x.Hour }).
                            AsEnumerable().
                            Select(x => new StatisticsItem { date = new DateTime(x.Key.Year, x.Key.Month, x.Key.Day, x.Key.Hour,0,0), count = x.Count() }).
                            ToList();
                        else if (f.groupByDay) lst = db.sn.Where(x => x.date >= f.minDate.Value && x.date <= f.maxDate.Value && f.statusList.Contains(x.status)).Select(x => new { Year = x.date.Year, Month = x.date.Month, Day = x.date.Day, Status = x.status }).ToList().
                            GroupBy(x => new { Year = x.Year, Month = x.Month, Day = x.Day }).
                            AsEnumerable().
                            Select(x => new StatisticsItem { date = new DateTime(x.Key.Year, x.Key.Month, x.Key.Day), count =x.Count()}).
                            ToList();
                        else if (f.groupByMonth) lst = db.sn.Where(x => x.date >= f.minDate.Value && x.date <= f.maxDate.Value && f.statusList.Contains(x.status)).Select(x => new { Year = x.date.Year, Month = x.date.Month, Status = x.status }).ToList().
                            GroupBy(x => new { Year = x.Year, Month = x.Month }).
                            AsEnumerable().
                            Select(x => new StatisticsItem { date = new DateTime(x.Key.Year, x.Key.Month, 1), count = x.Count() }).
                            ToList();
                    }
                    else
                    {
                        // With no status filter, every row in the date range is counted per
                        // period.
                        if (f.groupByHour) lst = db.sn.Where(x => x.date >= f.minDate.Value && x.date <= f.maxDate.Value).Select(x => new { Year = x.date.Year, Month = x.date.Month, Day = x.date.Day, Hour = x.date.Hour }).ToList().
                            GroupBy(x => new { Year = x.Year, Month = x.Month, Day = x.Day, Hour = x.Hour }).
                            AsEnumerable().
                            Select(x => new StatisticsItem { date = new DateTime(x.Key.Year, x.Key.Month, x.Key.Day, x.Key.Hour,0,0), count = x.Count() }).
                            ToList();
                        else if (f.groupByDay) lst = db.sn.Where(x => x.date >= f.minDate.Value && x.date <= f.maxDate.Value).Select(x => new { Year = x.date.Year, Month = x.date.Month, Day = x.date.Day }).ToList().
                            GroupBy(x => new { Year = x.Year, Month = x.Month, Day = x.Day }).
                            AsEnumerable().
                            Select(x => new StatisticsItem { date = new DateTime(x.Key.Year, x.Key.Month, x.Key.Day), count = x.Count() }).
                            ToList();
                        else if (f.groupByMonth) lst = db.sn.Where(x => x.date >= f.minDate.Value && x.date <= f.maxDate.Value).Select(x => new { Year = x.date.Year, Month = x.date.Month }).ToList().
                            GroupBy(x => new { Year = x.Year, Month = x.Month }).
                            AsEnumerable().
                            Select(x => new StatisticsItem { date = new DateTime(x.Key.Year, x.Key.Month, 1), count = x.Count() }).
                            ToList();
                    }
                }
            }
            // Items appear in the order GroupBy produces them, which is the order each period
            // first occurs in the fetched rows. No explicit sort is applied.
            return lst;
        }

        /// <summary>
        /// Groups as Find does and returns one page of the groups; count receives their number.
        /// </summary>
        public IEnumerable<StatisticsItem> Find(IFilter filter, out long count, int? skip = null, int? pageSize = null)
        {
            // The list is built and grouped in full before paging, so count is the number of
            // groups, not rows.
            var lst = Find(filter) ?? new List<StatisticsItem>();
            count = lst.Count();
            // A missing, zero or negative page size becomes 10.
            if (!pageSize.HasValue || pageSize.Value <= 0) pageSize = 10;
            // Skip is reset to 0 when everything fits on one page or skip is missing or not
            // positive. Example: 8 groups with skip 5 return all 8. 25 groups with skip 20 return
            // groups 21 to 25, and with skip 30 they return an empty list.
            if (count <= pageSize.Value || !skip.HasValue || skip.Value <= 0) skip = 0;
            return lst.Skip(skip.Value).Take(pageSize.Value).ToList();
        }

        // Statistics items are computed from sn: they have no table, no id and no unfiltered list,
        // so they cannot be listed whole, read by id or written.
        public IEnumerable<StatisticsItem> GetAll()
        {
            throw new NotSupportedException();
        }

        public StatisticsItem Get(int id)
        {
            throw new NotSupportedException();
        }

        public void Create(StatisticsItem item)
        {
            throw new NotSupportedException();
        }

        public void AddRange(IEnumerable<object> lst)
        {
            throw new NotSupportedException();
        }

        public void Update(StatisticsItem item)
        {
            throw new NotSupportedException();
        }

        public void Update(IFilter filter, IUpdateObject uo)
        {
            throw new NotSupportedException();
        }

        public void Delete(int id)
        {
            throw new NotSupportedException();
        }

        public void Delete(IFilter filter)
        {
            throw new NotSupportedException();
        }
    }
}
