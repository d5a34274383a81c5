/*
 * Tests ServiceWorker and StatisticCollector; ServiceWorker is given the connection string
 * directly, and the collector is used as a shared instance. Packages builds a batch with a full
 * package tree through the services, in dependency order: a pallet, then two cases pointing at it,
 * two wrappers pointing at the second case, and one pack in the first wrapper. One test creates an
 * order from stored settings and counts how many packs a pallet stands for. The other exports a
 * batch to CSV and XLSX, and the event log to XLSX.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using OfficeOpenXml;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Services;
using Solrifen.BLL.ServiceWorkers;
using Xunit;
using Collector = StatisticCollector.StatisticCollector;

namespace Data.Tests
{
    public class WorkerTests : DbTest
    {
        // A pallet holding a case of 5 packs and a case of two wrappers (10 and 4 packs), and a pack in the first wrapper.
        private static (BatchDTO batch, PalletDTO pallet) Packages(string serial)
        {
            var b = NewBatch(serial);
            PalletDTO pallet;
            using (var s = new PalletService(Uow()))
                pallet = (PalletDTO)s.Get(s.Create(new PalletDTO { serial = serial + "-P", batch_id = b, production_id = b, child_amount = 2, create_date = DateTime.Now }));
            int c2, w1;
            using (var s = new CaseService(Uow()))
            {
                s.Create(new CaseDTO { serial = serial + "-C1", batch_id = b, production_id = b, parent_id = pallet.id, child_type = 0, child_amount = 5, create_date = DateTime.Now });
                // C1 has child_type 0 with 5 children; C2 has child_type 1 with 2 children, the
                // two wrappers below, and its id is kept as their parent.
                c2 = s.Create(new CaseDTO { serial = serial + "-C2", batch_id = b, production_id = b, parent_id = pallet.id, child_type = 1, child_amount = 2, create_date = DateTime.Now }).Value;
            }
            using (var s = new WrapperService(Uow()))
            {
                w1 = s.Create(new WrapperDTO { serial = serial + "-W1", batch_id = b, production_id = b, parent_id = c2, child_amount = 10, create_date = DateTime.Now }).Value;
                s.Create(new WrapperDTO { serial = serial + "-W2", batch_id = b, production_id = b, parent_id = c2, child_amount = 4, create_date = DateTime.Now });
            }
            using (var s = new SnService(Uow()))
                s.Create(new SnDTO { serial = serial + "-S1", batch_id = b, parent_id = w1, date = DateTime.Now });
            using (var s = new BatchService(Uow()))
                return ((BatchDTO)s.Get(b), pallet);
        }

        [Fact]
        public void ServiceWorkerCreatesOrderFromSettingsAndCountsPallet()
        {
            using (var u = Uow())
            {
                // Fetching and saving the settings first gives a row that can then be read and
                // updated.
                new SettingsService(u).Get();
                u.Save();
            }
            SettingsDTO set;
            using (var s = new SettingsService(Uow()))
                set = s.Get();
            set.sn_prefix = "01";
            set.batch_serial_prefix = "SB";
            set.batch_serial_length = 6;
            set.alphabet = 1;
            set.expiry_date_format = 0;
            using (var u = Uow())
            {
                new SettingsService(u).Update(set);
                u.Save();
            }
            // ServiceWorker is pointed at the test database before any of its static calls.
            ServiceWorker.SetConnectionString(DbFixture.Cs);
            var user = new UserService(Uow()).GetUserByLogin("op");
            var date = new DateTime(2031, 5, 6, 7, 8, 9);
            // The series name is passed as " S1 " with spaces, and the check below expects "S1",
            // so the worker trims it.
            var id = ServiceWorker.CreateProduction(user, "ORD", date, "04600000000051", "Med", new DateTime(2033, 1, 31), 100, " S1 ");
            Assert.True(ServiceWorker.TryFindProduction("ORD", date, out var order));
            Assert.Equal(id, order.id);
            // The prefixes, length and alphabet come from the settings saved above, not from the
            // call; series name and amount come from the call.
            Assert.Equal(("01", "SB", (byte?)6, (byte?)1, "S1", 100), (order.sn_prefix, order.batch_serial_prefix, order.batch_serial_length, order.alphabet, order.series_name, order.sn_amount));
            // The expiry date is stored as text in the format for expiry_date_format 0, the value
            // saved in the settings.
            Assert.Equal(new DateTime(2033, 1, 31).ToString(Solrifen.Common.Enums.DateFormatConverter.FormatToString((byte?)0)), order.product_expiry_date);

            // 19 = 5 packs in C1 + 10 in W1 + 4 in W2; the count comes from the child_amount
            // figures, not from the single pack actually created.
            Assert.Equal(19, ServiceWorker.GetSnAmount(Packages("SW").pallet));
        }

        [Fact]
        public void StatisticCollectorExportsBatchAndEvents()
        {
            // A batch of one loose pack is exported first: the next batch's pallets and cases still get their capacity column.
            int loose = NewBatch("SL");
            using (var s = new SnService(Uow()))
                s.Create(new SnDTO { serial = "SL-S1", batch_id = loose, date = DateTime.Now });
            Collector.Instance.CollectToCsv((BatchDTO)new BatchService(Uow()).Get(loose));
            var batch = Packages("SC").batch;
            var serials = new[] { "SC-P", "SC-C1", "SC-C2", "SC-W1", "SC-W2", "SC-S1" };
            // The CSV bytes are decoded as Windows-1251 so that the Cyrillic column header can be
            // found.
            var csv = Encoding.GetEncoding("Windows-1251").GetString(Collector.Instance.CollectToCsv(batch));
            Assert.Contains("Вместимость", csv);
            Assert.All(serials, x => Assert.Contains(x, csv));
            // The same six serials must also appear in the first sheet of the XLSX export.
            Assert.All(serials, x => Assert.Contains(x, Cells(Collector.Instance.CollectToXlsx(batch))));

            using (var s = new EventService(Uow()))
                s.Create(new EventDTO { date = DateTime.Now, event_type = 1, description = "exported", user_id = UserId });
            var events = Cells(Collector.Instance.GetEventsXlsx());
            Assert.Contains("exported", events);
            // Besides the description, the events sheet must show the name of the event's user,
            // not just an id.
            Assert.Contains("Petrov I.", events);
        }

        private static string Cells(byte[] xlsx)
        {
            // Only the first worksheet is read; the text of every used cell is joined with "|", so
            // Contains can look for any value.
            using (var p = new ExcelPackage(new MemoryStream(xlsx)))
                return string.Join("|", p.Workbook.Worksheets.First().Cells.Select(c => c.Text));
        }
    }
}
