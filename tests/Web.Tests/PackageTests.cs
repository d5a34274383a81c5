/*
 * End-to-end tests of the operator web pages for packs, wrappers, cases and pallets, against a
 * site whose simulated line produces a real order. The LineOrder fixture starts one order and
 * polls until a pallet of its batch reaches status 2. It keeps the batch serial and id, which
 * tests use to find their rows, and it stops the order on dispose. Tests read rows as JSON arrays
 * from the list actions, then view, retrieve, add back, repack, delete and create packages. These
 * tests change the shared order's packages, so they pick rows by status and batch instead of fixed
 * ids.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

// The simulated line runs one order at a time and any stop ends the running one: test classes take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Web.Tests
{
    /// <summary>
    /// An order of the article packed into wrappers (4 packs), cases (2 wrappers) and pallets (4 cases), started on the
    /// simulated line; ready once the line has closed a pallet, stopped at the end.
    /// </summary>
    public class LineOrder : IDisposable
    {
        /// <summary>
        /// One Site serves the fixture and every test in the class; it is disposed only after the
        /// stop request.
        /// </summary>
        public readonly Site Site = new Site();
        public readonly string Id;
        /// <summary>
        /// Batch and BatchId stay null until the order's item page reports them, and Row gives null
        /// while Batch is null.
        /// </summary>
        public string Batch, BatchId;

        public LineOrder()
        {
            // With generate_order_name set to true the site names the order itself; the answer's
            // data array holds the order id at index 5.
            var started = Site.Json("/Operator/Production/SaveAndStartAjax", "generate_order_name", "true", "product_gtin", "04638798130506",
                "product_name", "Упаковки", "sn_amount", "200", "equipment_id", "1", "article", "Препарат №2", "product_expiry_date", "12 2030");
            Assert.True((bool)started["result"]);
            Id = (string)started["data"][5];
            // Polls up to 240 times, one second apart (about four minutes), until a pallet of this
            // batch has status 2; Batch is only filled inside the loop, so the first check always
            // sees null.
            for (int i = 0; i < 240 && Row("Pallet", "2") == null; i++)
            {
                Thread.Sleep(1000);
                var order = Site.Json("/Operator/Production/GetItemAjax?id=" + Id);
                Batch = (string)order["batch_serial"];
                BatchId = (string)order["batch_id"];
            }
            // If no pallet closed in time, the fixture fails, and with it every test in the class.
            Assert.NotNull(Row("Pallet", "2"));
        }

        /// <summary>Rows [date, batch, serial, GTIN or child amount, status, colour, id] of a list (form fields as given).</summary>
        public JToken List(string kind, string action = "GetListAjax", params string[] form)
        {
            // The order sends draw 3, which the answer echoes back, plus start 0 and length 1000
            // for one large page; form fields from the caller are appended after these.
            return Site.Json("/Operator/" + kind + "/" + action, new[] { "draw", "3", "start", "0", "length", "1000" }.Concat(form).ToArray());
        }

        /// <summary>The first package of this order's batch with the given status, or null.</summary>
        public JToken Row(string kind, string status)
        {
            // Column 1 of a row is the batch serial, so rows of other batches with the same status
            // are skipped.
            return Batch == null ? null : List(kind, "GetListAjax", "status", status)["data"].FirstOrDefault(r => (string)r[1] == Batch);
        }

        public void Dispose()
        {
            // The stop request goes through Site, so it is sent before Site is disposed.
            Site.Send("/Operator/Production/StopProductionAjax", "id", Id);
            Site.Dispose();
        }
    }

    public class PackageTests : IClassFixture<LineOrder>
    {
        private readonly LineOrder line;
        private readonly Site site;

        public PackageTests(LineOrder line)
        {
            this.line = line;
            site = line.Site;
        }

        /// <summary>Sn and Wrapper answer success/description/item, Case and Pallet Result/Description/Item.</summary>
        private static JToken Key(JToken r, string key)
        {
            // The key is looked up as given, then with its first letter in upper case, e.g.
            // description then Description, because the controllers answer in both casings.
            return r[key] ?? r[char.ToUpper(key[0]) + key.Substring(1)];
        }

        private static void AssertAnswer(bool ok, JToken r, string description = null)
        {
            // Success is read from success or, failing that, from Result.
            Assert.Equal(ok, (bool)(r["success"] ?? r["Result"]));
            if (description != null)
                Assert.Contains(description, (string)(Key(r, "description") ?? r["error"]));
        }

        [Theory]
        [InlineData("Sn", "3", "Агрегирован", true)]
        [InlineData("Wrapper", "3", "Агрегирован", true)]
        [InlineData("Case", "3", "Агрегирован", true)]
        [InlineData("Pallet", "2", "Отпечатан", false)]
        public void ListsAreFilteredAndShownPerBatch(string kind, string status, string statusText, bool printedOnly)
        {
            // Both the list page and the batch page are loaded; the batch page must name the batch
            // serial.
            Assert.Contains("package-table", site.Page("/Operator/" + kind));
            Assert.Contains("серия " + line.Batch, site.Page("/Operator/" + kind + "/Batch/" + line.BatchId));
            var list = line.List(kind, "GetListAjax", "status", status);
            // The draw value sent by List, 3, comes back unchanged.
            Assert.Equal(3, (int)list["draw"]);
            // Column 4 is the status text; every returned row, not only this batch's, must have
            // the requested status.
            Assert.All(list["data"], r => Assert.Equal(statusText, (string)r[4]));
            Assert.Contains(list["data"], r => (string)r[1] == line.Batch);
            // The product_gtin filter is applied: this value gives recordsFiltered 0.
            Assert.Equal(0, (int)line.List(kind, "GetListAjax", "product_gtin", "00000000000000")["recordsFiltered"]);
            if (printedOnly)
                Assert.All(line.List(kind, "GetPrintedOnlyAjax", "batch_id", line.BatchId)["data"], r => Assert.Equal("Отпечатан", (string)r[4]));
        }

        [Theory]
        [InlineData("Sn", "3", "Бандероль")]
        [InlineData("Wrapper", "3", "/Operator/Production/View/")]
        [InlineData("Case", "3", "/Operator/Production/View/")]
        [InlineData("Pallet", "2", "/Operator/Production/View/")]
        public void CardsShowPackageImageAndLinks(string kind, string status, string link)
        {
            // Column 6 of a row is the package id and column 2 its serial.
            var row = line.Row(kind, status);
            string id = (string)row[6];
            var card = site.Page("/Operator/" + kind + "/View/" + id);
            Assert.Contains((string)row[2], card);
            // The card embeds the package image as a base64 PNG data URI.
            Assert.Contains("data:image/png;base64,iVBOR", card);
            var linked = site.Json("/Operator/" + kind + "/LoadLinkedTablesAjax/" + id);
            // Linked tables come under tables or, failing that, Data; each table's cells are
            // joined so that a link can be searched as text.
            var links = (Key(linked, "tables") ?? linked["Data"]).Select(t => string.Join(" ", t));
            // For packs the linked tables must contain the given word; for other kinds they must
            // link to this order's production view.
            Assert.Contains(links, t => t.Contains(link == "Бандероль" ? link : link + line.Id));
            // An id that does not exist gives 404 rather than an empty card.
            Assert.Equal(HttpStatusCode.NotFound, site.Send("/Operator/" + kind + "/View/999999").StatusCode);
        }

        [Fact]
        public void LabelDataOfPackAndCase()
        {
            foreach (var label in new[] { ("Sn", "GetSnAjax"), ("Case", "GetItemAjax") })
            {
                var row = line.Row(label.Item1, "3");
                // The action returns a JSON string that holds another JSON document, hence the
                // second parse.
                var data = JToken.Parse((string)site.Json("/Operator/" + label.Item1 + "/" + label.Item2 + "?id=" + row[6]));
                Assert.Equal((string)row[2], (string)data["serial"]);
                // image is raw base64 PNG data, without the data: prefix used on the card.
                Assert.StartsWith("iVBOR", (string)data["image"]);
            }
        }

        [Fact]
        public void ScannedSerialFindsAnyPackage()
        {
            foreach (var kind in new[] { "Sn", "Wrapper", "Case", "Pallet" })
            {
                // Pallets are picked in status 2 and the other kinds in status 3, as in the
                // fixture's ready check.
                var row = line.Row(kind, kind == "Pallet" ? "2" : "3");
                var found = site.Json("/Operator/Sn/GetPackageUrlAjax", "serial", (string)row[2]);
                Assert.True((bool)found["success"]);
                // A pack's serial resolves to the Packet view, not Sn; the other kinds resolve to
                // their own controller.
                Assert.Equal("/Operator/" + (kind == "Sn" ? "Packet" : kind) + "/View/" + row[6], (string)found["url"]);
                Assert.Contains((string)row[2], site.Page((string)found["url"]));
            }
            // Unknown serials of two lengths, and an empty one, are all refused.
            foreach (var unknown in new[] { "0000000000000", "000000000000000000", "" })
                Assert.False((bool)site.Json("/Operator/Sn/GetPackageUrlAjax", "serial", unknown)["success"]);
        }

        /// <summary>A child taken out of its package is put back by its scanned serial (Pack), then out and in by Repack.</summary>
        [Theory]
        [InlineData("Wrapper", "3", false)]
        [InlineData("Case", "3", true)]
        [InlineData("Pallet", "2", false)]
        public void ChildGoesOutAndBackIn(string kind, string status, bool retrieveByParent)
        {
            // Each run takes the first row of its kind and status; the child it takes out is put
            // back by the end.
            string path = "/Operator/" + kind + "/", id = (string)line.Row(kind, status)[6];
            Func<JToken> children = () => Key(site.Json(path + "GetChildListAjax", "id", id), "data");
            var before = children();
            // Column 0 of a child row is its id and column 2 its serial.
            string child = (string)before[0][0], serial = (string)before[0][2];

            // Cases retrieve a child by parent id plus child_id; wrappers and pallets take the
            // child's own id.
            Func<JToken> retrieve = () => retrieveByParent ? site.Json(path + "RetrieveChildAjax", "id", id, "child_id", child) : site.Json(path + "RetrieveChildAjax", "id", child);
            AssertAnswer(true, retrieve());
            Assert.Equal(before.Count() - 1, children().Count());
            // A second retrieve of the same child fails, since the child is no longer in the
            // package.
            AssertAnswer(false, retrieve());
            var add = site.Json(path + "AddChildAjax", "id", id, "serial", serial);
            AssertAnswer(true, add);
            Assert.Equal(child, (string)Key(add, "item")["id"]);
            // The second child is still inside, so adding it again is refused with a status error.
            AssertAnswer(false, site.Json(path + "AddChildAjax", "id", id, "serial", (string)before[1][2]), "неподходящий статус");

            // Pack, sent after AddChildAjax, brings the child count back to what it was at the
            // start.
            AssertAnswer(true, site.Json(path + "Pack", "id", id, "addedItems", child));
            Assert.Equal(before.Count(), children().Count());
            // Repack takes the child out with removedItems and puts it back with addedItems.
            AssertAnswer(true, site.Json(path + "Repack", "id", id, "removedItems", child));
            Assert.DoesNotContain(children(), c => (string)c[0] == child);
            AssertAnswer(true, site.Json(path + "Repack", "id", id, "addedItems", child));
            Assert.Contains(children(), c => (string)c[0] == child);
        }

        [Fact]
        public void PackagesAreTakenOutOfTheirParents()
        {
            var wrapper = (string)line.Row("Wrapper", "3")[6];
            // The first child of a status-3 wrapper is a pack that is still aggregated.
            var pack = (string)site.Json("/Operator/Wrapper/GetChildListAjax", "id", wrapper)["data"][0][0];
            // A pack still inside a wrapper cannot be retrieved on its own; the error names its
            // current status.
            AssertAnswer(false, site.Json("/Operator/Sn/RetrieveAjax", "id", pack), "Некорректный статус упаковки 'Агрегирован'");
            AssertAnswer(true, site.Json("/Operator/Wrapper/RetrieveChildAjax", "id", pack));
            var detached = site.Json("/Operator/Sn/RetrieveAjax", "id", pack);
            AssertAnswer(true, detached);
            // Once the wrapper has released it, retrieving the pack itself succeeds and leaves it
            // in status 2.
            Assert.Equal(2, (int)detached["sn"]["status"]);

            foreach (var kind in new[] { "Wrapper", "Case" })
            {
                string id = (string)line.Row(kind, "3")[6];
                var parent = site.Json("/Operator/" + kind + "/LoadLinkedTablesAjax/" + id);
                // A status-3 wrapper or case shows two linked tables before retrieval and one
                // after.
                Assert.Equal(2, Key(parent, "tables").Count());
                AssertAnswer(true, site.Json("/Operator/" + kind + "/RetrieveAjax", "id", id), "извлеч");
                Assert.Single(Key(site.Json("/Operator/" + kind + "/LoadLinkedTablesAjax/" + id), "tables"));
                // Retrieving the same package again answers with an empty page.
                Assert.Equal("", site.Page("/Operator/" + kind + "/RetrieveAjax", "id", id));
            }
        }

        [Theory]
        [InlineData("Wrapper")]
        [InlineData("Case")]
        [InlineData("Pallet")]
        public void PackageIsDeleted(string kind)
        {
            // The first package in status 0 is picked for deletion.
            string path = "/Operator/" + kind + "/", id = (string)line.List(kind, "GetListAjax", "status", "0")["data"][0][6];
            AssertAnswer(true, site.Json(path + "DeleteAjax", "id", id));
            Assert.Equal(HttpStatusCode.NotFound, site.Send(path + "View/" + id).StatusCode);
            // Deleting the same id again fails with the delete error text.
            AssertAnswer(false, site.Json(path + "DeleteAjax", "id", id), "Ошибка удаления");
        }

        [Theory]
        [InlineData("Wrapper")]
        [InlineData("Case")]
        [InlineData("Pallet")]
        public void PackageIsCreatedByTheLineService(string kind)
        {
            string path = "/Operator/" + kind + "/CreateAjax";
            Func<int> create = () =>
            {
                var r = site.Json(path, "batch_serial", line.Batch);
                AssertAnswer(true, r);
                return (int)(r["package_id"] ?? r["id"] ?? r["Id"]);
            };
            // C# evaluates the left operand first, so two creates in a row must give increasing
            // ids.
            Assert.True(create() < create());
            // An unknown batch serial gives an empty page, and an empty serial gives an explicit
            // error.
            Assert.Equal("", site.Page(path, "batch_serial", "unknown"));
            AssertAnswer(false, site.Json(path, "batch_serial", ""), "Серия не задана");
        }
    }
}
