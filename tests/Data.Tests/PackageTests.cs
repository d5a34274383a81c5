/*
 * Tests the package and event services of the data layer against the test database. Series runs
 * the same cycle on four service types through reflection: create three rows, bulk update them by
 * batch, then delete them by batch and status. This works because all four share ISeriesService
 * and DTOs with the same property names. The other tests check that serials and a warehouse row
 * reach their batch through navigation properties, that events are found, paged and deleted by a
 * description prefix, and that statistics count serials by hour, day or month.
 */
using System;
using System.Linq;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Interfaces;
using Solrifen.BLL.Services;
using Solrifen.DAL.Entities;
using Xunit;

namespace Data.Tests
{
    public class PackageTests : DbTest
    {
        /// <summary>
        /// Make creates an object of type t and sets the named properties by reflection; because of
        /// the ?. on GetProperty, a name the type lacks is skipped without an error.
        /// </summary>
        private static object Make(Type t, params (string name, object value)[] values)
        {
            var o = Activator.CreateInstance(t);
            foreach (var (name, value) in values)
                t.GetProperty(name)?.SetValue(o, value);
            return o;
        }

        // A series is made, updated in bulk by its batch, then deleted by batch and status.
        [Theory]
        [InlineData(typeof(SnService), typeof(SnDTO), typeof(SnFilterDTO))]
        [InlineData(typeof(WrapperService), typeof(WrapperDTO), typeof(WrapperFilterDTO))]
        [InlineData(typeof(CaseService), typeof(CaseDTO), typeof(CaseFilterDTO))]
        [InlineData(typeof(PalletService), typeof(PalletDTO), typeof(PalletFilterDTO))]
        public void Series(Type service, Type dto, Type filter)
        {
            // Each DTO type gets its own batch serial, so each of the four cases works on a batch
            // of its own.
            var b = NewBatch("S-" + dto.Name);
            // Array.CreateInstance gives an array whose element type is the DTO (for example
            // SnDTO[]). The cast to AbstractDTO[] below accepts it through array covariance, while
            // an object[] would throw InvalidCastException.
            var series = Array.CreateInstance(dto, 3);
            for (var i = 0; i < 3; i++)
                series.SetValue(Make(dto, ("serial", dto.Name + i), ("batch_id", b), ("production_id", b), ("date", DateTime.Now), ("create_date", DateTime.Now)), i);
            // One batch filter serves for the count, the bulk update and the checks in the second
            // block.
            var byBatch = (IFilterDTO)Make(filter, ("batch_id", (int?)b));
            // svc builds a new service over a fresh unit of work on each call, so the second block
            // reads what the first one stored.
            Func<ISeriesService> svc = () => (ISeriesService)Activator.CreateInstance(service, Uow());
            using (var s = svc())
            {
                s.CreateSeries((AbstractDTO[])series);
                Assert.Equal(3, s.Find(byBatch).Count());
                // The update takes a filter and a DTO that holds only status 2; the next block
                // asserts that every row the filter matches now has that status.
                s.Update(byBatch, (AbstractDTO)Make(dto, ("status", (byte)2)));
            }
            using (var s = svc())
            {
                Assert.All(s.Find(byBatch), x => Assert.Equal((byte)2, dto.GetProperty("status").GetValue(x)));
                // Delete filters on the batch and on status 2 together, so it removes only updated
                // rows; all three were updated, so the batch ends empty.
                s.Delete((IFilterDTO)Make(filter, ("batch_id", (int?)b), ("status", (int?)2)));
                Assert.Empty(s.Find(byBatch));
            }
        }

        [Fact]
        public void BatchWithSerialsAndWarehouseRow()
        {
            var b = NewBatch("B-300");
            // The samples row is nested in the warehouse row, and the read-back of batch_id below
            // shows that saving the warehouse stores it too.
            var w = new warehouse { type = 1, date = DateTime.Now, user_id = UserId, status = 0, warehouse_samples = new warehouse_samples { batch_id = b, amount = 2 } };
            using (var u = Uow())
            {
                u.Sns.Create(new sn { serial = "ws-1", batch_id = b, date = DateTime.Now });
                u.Sns.Create(new sn { serial = "ws-2", batch_id = b, date = DateTime.Now });
                u.Warehouse.Create(w);
                // One Save commits both serials and the warehouse row together; the reads then use
                // a new unit of work.
                u.Save();
            }
            using (var u = Uow())
            {
                var batch = u.Batches.Get(b);
                // The batch's sn collection includes serials created directly through the
                // repository with only batch_id set.
                Assert.Equal(new[] { "ws-1", "ws-2" }, batch.sn.Select(x => x.serial).OrderBy(x => x));
                Assert.Equal(b, batch.production.id);
                Assert.Equal(b, u.Warehouse.Get(w.id).warehouse_samples.batch_id);
            }
        }

        [Fact]
        public void EventsFoundAndDeletedByFilter()
        {
            using (var s = new EventService(Uow()))
                for (var i = 0; i < 3; i++)
                    s.Create(new EventDTO { date = DateTime.Now.AddMinutes(i), description = "ev-" + (i < 2 ? "a" : "b") + i, event_type = 1, user_id = UserId });
            using (var s = new EventService(Uow()))
            {
                var filter = new EventFilterDTO { description = "ev-", sort_by_date = true, direction = "desc" };
                // Sorted by date descending, the order is ev-b2, ev-a1, ev-a0.
                Assert.Equal(new[] { "ev-b2", "ev-a1", "ev-a0" }, s.Find(filter).Cast<EventDTO>().Select(x => x.description));
                // With the trailing 1, 1 arguments a single row comes back, ev-a1, which is the
                // row after the first in that order; count still reports all 3 matches.
                Assert.Equal("ev-a1", ((EventDTO)((IService)s).Find(filter, out var count, 1, 1).Single()).description);
                Assert.Equal(3, count);
                Assert.Single(((IService)s).Find(new EventFilterDTO { description = "ev-", sort_by_user = false }, out count, 1, 1));
                // Deleting by the prefix ev-a removes ev-a0 and ev-a1 and leaves only ev-b2.
                s.Delete(new EventFilterDTO { description = "ev-a" });
                Assert.Equal("ev-b2", ((EventDTO)s.Find(filter).Single()).description);
            }
        }

        [Fact]
        public void StatisticsByHourDayMonth()
        {
            var b = NewBatch("B-400");
            using (var s = new SnService(Uow()))
                s.CreateSeries(new[] { "2031-01-01 10:05", "2031-01-01 10:40", "2031-01-01 11:00", "2031-01-02 10:00", "2031-02-01 10:00" }
                    .Select((d, i) => new SnDTO { serial = "st-" + i, batch_id = b, status = 1, date = DateTime.Parse(d) }).ToList());
            using (var s = new StatisticsService(Uow()))
                foreach (var (hour, day, month, counts) in new[] { (true, false, false, "2,1,1,1"), (false, true, false, "3,1,1"), (false, false, true, "4,1") })
                {
                    var filter = new StatisticsFilterDTO { minDate = new DateTime(2031, 1, 1), maxDate = new DateTime(2031, 12, 31), status = 1, groupByHour = hour, groupByDay = day, groupByMonth = month };
                    Assert.Equal(counts, string.Join(",", s.Find(filter).Cast<StatisticsItemDTO>().OrderBy(x => x.date).Select(x => x.count)));
                    // Count gives the total number of serials in the range, 5, whatever the
                    // grouping.
                    Assert.Equal(5, s.Count(filter));
                }
        }
    }
}
