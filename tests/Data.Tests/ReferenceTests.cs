/*
 * Tests the reference-data services, production orders with their batch, and the settings records
 * against the test database. Most cases give the generic Crud helper a service factory, two DTOs
 * told apart by one field, a filter that matches both, a selector for that field and an edit to
 * it. ProductionAndBatch links a batch to its order through a shared id and checks the link from
 * both services. Singletons stores, changes and rereads the settings, ERP and FNS records and
 * checks that the settings table keeps one row.
 */
using System;
using System.Linq;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Services;
using Xunit;

namespace Data.Tests
{
    public class ReferenceTests : DbTest
    {
        [Theory]
        [InlineData("equipment"), InlineData("printer"), InlineData("label"), InlineData("medicine"), InlineData("gtin2article"), InlineData("counterparty")]
        public void ReferenceData(string kind)
        {
            // The theory keeps one case per reference type; any value not named in the switch
            // falls to counterparty, the last InlineData value.
            switch (kind)
            {
                case "equipment":
                    Crud(u => new EquipmentService(u), Eq("eq-1"), Eq("eq-2"), new EquipmentFilterDTO { Any = "eq-" }, x => x.equipment_name, x => x.equipment_name = "eq-1x");
                    break;
                case "printer":
                    // Both printers share one IP, so the Ip filter matches both of them; pr-2
                    // leaves port unset.
                    Crud(u => new PrinterService(u), new PrinterDTO { printer_name = "pr-1", ip = "127.0.0.1", port = 9100 }, new PrinterDTO { printer_name = "pr-2", ip = "127.0.0.1" },
                        new PrinterFilterDTO { Ip = "127.0.0.1" }, x => x.printer_name, x => x.printer_name = "pr-1x");
                    break;
                case "label":
                    // The key joins name and data, so an edit that changes only data still gives a
                    // different key.
                    Crud(u => new LabelService(u), new LabelDTO { name = "lb", data = "^XA^XZ" }, new LabelDTO { name = "lb2" }, new LabelFilterDTO { name = "lb" }, x => x.name + x.data, x => x.data = "^XA^FO1,1^XZ");
                    break;
                case "medicine":
                    Crud(u => new MedicineService(u), new MedicineDTO { name = "md-1", gtin = "04600000000011" }, new MedicineDTO { name = "md-2", gtin = "04600000000012" },
                        new MedicineFilterDTO { name = "md-" }, x => x.name, x => x.name = "md-1x");
                    break;
                case "gtin2article":
                    int eq;
                    // A gtin2article row needs an existing equipment id, so a line is created
                    // first in its own unit of work.
                    using (var s = new EquipmentService(Uow())) eq = s.Create(Eq("line")).Value;
                    Crud(u => new Gtin2articleService(u), new Gtin2articleDTO { equipment_id = eq, gtin = "04600000000021", article = "A1" }, new Gtin2articleDTO { equipment_id = eq, gtin = "04600000000022", article = "A2" },
                        new Gtin2articleFilterDTO { equipment_id = eq }, x => x.article, x => x.article = "A1x");
                    break;
                default:
                    Crud(u => new CounterpartyService(u), new CounterpartyDTO { name = "cp-1", inn = "7700000001" }, new CounterpartyDTO { name = "cp-2", inn = "7700000002" },
                        new CounterpartyFilterDTO { name = "cp-", sort_by_name = true, direction_asc = false }, x => x.name, x => x.name = "cp-1x");
                    break;
            }
        }

        /// <summary>
        /// Eq gives equipment DTOs that differ only by name; the Any filter value eq- is chosen to
        /// match those names.
        /// </summary>
        private static EquipmentDTO Eq(string name) => new EquipmentDTO { equipment_name = name, equipment_type = 1, ip = "127.0.0.1", port = 9000, active = true };

        [Fact]
        public void ProductionAndBatch()
        {
            // Orders are filtered by the po- name and sorted by product name descending.
            Crud(u => new ProductionService(u), Order("po-1"), Order("po-2"), new ProductionFilterDTO { product_name = "po-", sort_by_product_name = true, direction = "desc" },
                x => x.product_name, x => x.product_name = "po-1x");

            // NewBatch is given a serial and a GTIN; the id it returns also identifies the batch's
            // production order, as asserted below.
            var id = NewBatch("B-100", "04600000000031");
            using (var s = new BatchService(Uow()))
            {
                // Creating a batch whose batch_id already exists returns null instead of an id.
                Assert.Null(s.Create(new BatchDTO { batch_id = id, batch_serial = "B-100", user_id = UserId, create_date = DateTime.Now }));
                var batch = (BatchDTO)s.Get(id);
                Assert.Equal(id, batch.production_id);
                // The GTIN was only passed to NewBatch and is set on no batch DTO here, so the
                // batch DTO gets it from its order.
                Assert.Equal("04600000000031", batch.product_gtin);
                Assert.Equal(id, ((BatchDTO)s.Find(new BatchFilterDTO { serial = "B-100" }).Single()).batch_id);
                batch.batch_status = 2;
                // The status change is read back from a new unit of work after the production
                // checks.
                s.Update(batch);
            }
            using (var s = new ProductionService(Uow()))
            {
                var order = (ProductionDTO)s.Get(id);
                // Seen from the order side, the order carries its batch's serial and id.
                Assert.Equal("B-100", order.batch_serial);
                Assert.Equal(id, order.batch_id);
                // The equipment_id filter is applied: equipment id 0 matches none of the orders.
                Assert.Empty(s.Find(new ProductionFilterDTO { equipment_id = 0 }));
            }
            using (var s = new BatchService(Uow()))
            {
                Assert.Equal(2, ((BatchDTO)s.Get(id)).batch_status);
                s.Delete(id);
                // Get returns null for a deleted batch.
                Assert.Null(s.Get(id));
            }
        }

        /// <summary>
        /// Order builds DTOs that differ only by product_name, which both the po- filter and the
        /// sort use.
        /// </summary>
        private static ProductionDTO Order(string name) => new ProductionDTO { user_id = UserId, create_date = DateTime.Now, product_gtin = "04600000000041", product_name = name, sn_amount = 5 };

        [Fact]
        public void Singletons()
        {
            using (var u = Uow())
            {
                // Each record is fetched and saved once before anything is changed; the later
                // reads and updates come after this save.
                new SettingsService(u).Get();
                new ErpService(u).Get();
                new FnsService(u).Get();
                u.Save();
            }
            SettingsDTO set;
            ErpDTO erp;
            FnsDTO fns;
            using (var u = Uow())
            {
                set = new SettingsService(u).Get();
                erp = (ErpDTO)new ErpService(u).Get();
                fns = (FnsDTO)new FnsService(u).Get();
            }
            // The DTOs are changed after their unit of work has been disposed, so the updates
            // below go through new services with only the DTOs as input.
            set.sn_prefix = "01";
            erp.url = "http://127.0.0.1:8081/erp";
            fns.url = "http://127.0.0.1:8082/fns";
            using (var u = Uow())
            {
                new SettingsService(u).Update(set);
                new ErpService(u).Update(erp);
                new FnsService(u).Update(fns);
                u.Save();
            }
            using (var u = Uow())
            {
                Assert.Equal("01", new SettingsService(u).Get().sn_prefix);
                Assert.Equal(erp.url, ((ErpDTO)new ErpService(u).Get()).url);
                Assert.Equal(fns.url, ((FnsDTO)new FnsService(u).Get()).url);
                // After Get was called in four separate units of work, the settings table still
                // holds exactly one row.
                Assert.Single(u.Settings.GetAll());
            }
        }
    }
}
