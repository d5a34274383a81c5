/*
 * Integration tests that drive the operator production pages over HTTP through a Site instance,
 * each test opening its own site inside a using block. CreateOrder posts the order form and
 * FindOrder locates the new row in the JSON orders list by its generated product name. The
 * production test creates an order, starts it, polls until it runs, waits for its packages, stops
 * it and exports the batch. The equipment test checks the article and aggregation data that the
 * order form relies on.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Web.Tests
{
    public class ProductionTests
    {
        /// <summary>
        /// Prefix shared by every production action URL; the list page itself is requested without
        /// the trailing slash.
        /// </summary>
        private const string Production = "/Operator/Production/";

        /// <summary>Posts the order form (Create, or Edit of the order id); returns the response and the order's product name, unique per call.</summary>
        private static (HttpResponseMessage Response, string Name) CreateOrder(Site site, string gtin = "04638798130506", string amount = "200", string id = null)
        {
            // A fresh GUID makes the name unique, so FindOrder matches only this call's order even
            // when the list already holds orders from earlier runs.
            string name = "Тест " + Guid.NewGuid().ToString("N");
            // Create is sent with id "0"; Edit puts the id both in the path and in the form. Every
            // field is re-posted, so an edit also gets a new product name.
            var res = site.Send(Production + (id == null ? "Create" : "Edit/" + id), "id", id ?? "0", "generate_order_name", "true", "order_type", "1",
                "product_gtin", gtin, "product_name", name, "product_shelf_life", "730", "sn_amount", amount,
                "product_expiry_date", "12 2030", "batch_serial_length", "6", "alphabet", "0", "letters", "0",
                "equipment_id", "1", "equipment_name", "Equipment", "article", "[Препарат №2]", "auto_stop", "false");
            return (res, name);
        }

        /// <summary>The order's row in the orders list (filters as given), or null.</summary>
        private static JToken FindOrder(Site site, string name, string filters = "")
        {
            // Sorted on column 0 descending, 100 rows per page; filters are appended as extra
            // query parameters.
            var list = site.Json(Production + "GetListAjax?draw=4&start=0&length=100&order%5B0%5D%5Bcolumn%5D=0&order%5B0%5D%5Bdir%5D=desc" + filters);
            // The draw value 4 must come back unchanged, which shows this answer belongs to this
            // request.
            Assert.Equal(4, (int)list["draw"]);
            // Column 2 holds the product name.
            return list["data"].FirstOrDefault(r => (string)r[2] == name);
        }

        [Theory]
        [InlineData("0463879813050", "Неверный формат (ожидается 14 цифр)")]
        [InlineData("", "Обязательное поле")]
        public void BadOrderIsRefused(string gtin, string message)
        {
            using (var site = new Site())
            {
                // A refused form comes back as 200 with the page rendered again, not as a
                // redirect.
                var order = CreateOrder(site, gtin);
                Assert.Equal(HttpStatusCode.OK, order.Response.StatusCode);
                var page = order.Response.Content.ReadAsStringAsync().Result;
                Assert.Contains("field-validation-error\" data-valmsg-for=\"product_gtin\" data-valmsg-replace=\"true\">" + message, page);
                // The order must not have been stored under its name.
                Assert.Null(FindOrder(site, order.Name));
            }
        }

        [Fact]
        public void OrderIsCreatedListedAndDeleted()
        {
            using (var site = new Site())
            {
                var order = CreateOrder(site);
                Site.Assert302(order.Response, "/Operator/Production");
                Assert.Contains("production-table", site.Page("/Operator/Production"));
                var row = FindOrder(site, order.Name, "&status=0&product_gtin=04638798130506");
                // Columns 3, 4, 5 and 8 hold GTIN, amount, equipment and status text, matched
                // against the defaults CreateOrder sends.
                Assert.Equal(new[] { "04638798130506", "200", "Equipment", "Новое" }, new[] { row[3], row[4], row[5], row[8] }.Select(c => (string)c));
                string id = (string)row[0];
                // A second order guarantees at least two rows for the paging check below.
                CreateOrder(site);
                // start=1 with length=1 asks for the second row alone: exactly one row comes back,
                // while recordsFiltered still counts all matches.
                var second = site.Json(Production + "GetListAjax?draw=4&start=1&length=1&order%5B0%5D%5Bcolumn%5D=0&order%5B0%5D%5Bdir%5D=desc");
                Assert.Single(second["data"]);
                Assert.True((int)second["recordsFiltered"] > 1);
                var form = site.Page(Production + "Edit/" + id);
                Assert.Contains("value=\"" + order.Name + "\"", form);
                Assert.Contains("<option selected=\"selected\" value=\"[Препарат №2]\">", form);
                Assert.Contains(order.Name, site.Page(Production + "View/" + id));
                // The edit form carries an export name built from the order id and today's date.
                Assert.Contains("Order_" + id + "_" + DateTime.Now.ToString("yyyy-MM-dd_"), form);

                var edit = CreateOrder(site, amount: "175", id: id);
                Site.Assert302(edit.Response, "/Operator/Production");
                Assert.Contains("<span data-field=\"sn_amount\">175</span>", site.Page(Production + "View/" + id));

                Assert.Equal("{}", site.Page(Production + "Delete", "id", id));
                // Searched by edit.Name, because the edit replaced the product name.
                Assert.Null(FindOrder(site, edit.Name));
            }
        }

        [Fact]
        public void OrderRunsOnTheLineAndItsBatchIsExported()
        {
            using (var site = new Site())
            {
                var order = CreateOrder(site);
                string id = (string)FindOrder(site, order.Name)[0];
                // Column 5 of the returned row must echo the started order's id.
                var start = site.Json(Production + "StartOnlyAjax", "id", id);
                Assert.True((bool)start["result"]);
                Assert.Equal(id, (string)start["data"][5]);
                JToken item = null;
                // Polls every 500 ms, at most 60 times (about 30 s), until the item has status 3
                // and a non-zero progress.
                for (int i = 0; i < 60 && (item == null || (int)item["status"] != 3 || (int?)item["progress"] == null || (int)item["progress"] == 0); i++)
                {
                    Thread.Sleep(500);
                    item = site.Json(Production + "GetItemAjax?id=" + id);
                }
                Assert.Equal("Исполняется", (string)item["status_text"]);
                // Progress must be strictly between 0 and 100, so the order is still running.
                Assert.InRange((int)item["progress"], 1, 99);
                var reload = site.Json(Production + "NeedReloadAjax?ids=" + id)["data"][0];
                // The reload row repeats status 3 in column 1, the batch serial in column 4 and
                // the id in column 5.
                Assert.Equal(new[] { "3", (string)item["batch_serial"], id }, new[] { reload[1], reload[4], reload[5] }.Select(c => (string)c));

                // Waits up to about 60 s for a Case package of this batch to appear; this loop
                // does not assert, and a missing package fails later at the delete step.
                for (int i = 0; i < 60 && Row(site, "Case", (string)item["batch_serial"]) == null; i++)
                    Thread.Sleep(1000);

                var stop = site.Json(Production + "StopProductionAjax", "id", id);
                Assert.True((bool)stop["result"]);
                Assert.Equal("Выполнено", (string)stop["statusText"]);
                // After the stop, each command must still answer with result true; the command
                // name is the assertion message.
                foreach (var command in new[] { "RestartProductionAjax", "InterruptProductionAjax", "ContinueProductionAjax" })
                    Assert.True((bool)site.Json(Production + command, "id", id)["result"], command);
                Assert.True((bool)site.Json(Production + "AddPackageAjax", "id", id, "package_type", "2")["result"]);

                string batchId = (string)item["batch_id"];
                // The CSV bytes are decoded as code page 1251 before the batch serial is searched
                // for.
                string csv = Export(site, "SaveToCsvAjax", batchId, ".csv", bytes => Encoding.GetEncoding(1251).GetString(bytes));
                Assert.Contains("Серий номер серии:" + (string)item["batch_serial"], csv);
                // An xlsx file is a zip archive, so its first bytes are "PK".
                Assert.StartsWith("PK", Export(site, "SaveToXlsxAjax", batchId, ".xlsx", Encoding.ASCII.GetString));

                // The order goes, its packages stay and can still be deleted.
                Assert.Equal("{}", site.Page(Production + "Delete", "id", id));
                foreach (var kind in new[] { "Wrapper", "Case" })
                {
                    // Column 6 of the package row holds the id that DeleteAjax expects.
                    var deleted = site.Json("/Operator/" + kind + "/DeleteAjax", "id", (string)Row(site, kind, (string)item["batch_serial"])[6]);
                    // The two package controllers report success under different keys, so
                    // whichever one is present is read.
                    Assert.True((bool)(deleted["Result"] ?? deleted["success"]), kind);
                }
            }
        }

        /// <summary>The first package of the batch in a package list, or null.</summary>
        private static JToken Row(Site site, string kind, string batch)
        {
            // Column 1 of a package row is the batch serial; one request of up to 1000 rows is
            // searched.
            return site.Json("/Operator/" + kind + "/GetListAjax", "draw", "1", "start", "0", "length", "1000")["data"].FirstOrDefault(r => (string)r[1] == batch);
        }

        /// <summary>Runs an export action and downloads its file.</summary>
        private static string Export(Site site, string action, string batchId, string extension, Func<byte[], string> text)
        {
            // The export action answers with a server path, which is escaped and passed back to
            // Download.
            string path = (string)site.Json(Production + action, "batch_id", batchId)["path"];
            Assert.EndsWith(extension, path);
            var res = site.Send(Production + "Download?path=" + Uri.EscapeDataString(path));
            Assert.Equal(HttpStatusCode.OK, res.StatusCode);
            return text(res.Content.ReadAsByteArrayAsync().Result);
        }

        [Fact]
        public void EquipmentListAndArticleDetails()
        {
            using (var site = new Site())
            {
                Assert.Contains("equipment-table", site.Page("/Operator/Equipment"));
                // The equipment list uses the sEcho/aaData parameter and key names; column 0 is
                // the name and column 6 the id.
                var row = site.Json("/Operator/Equipment/GetListAjax?sEcho=5")["aaData"][0];
                Assert.Equal(new[] { "Equipment", "1" }, new[] { (string)row[0], (string)row[6] });
                Assert.Contains("data-article=\"[Препарат №2]\"", site.Page("/Operator/Equipment/View/1"));

                string article = "&article=" + Uri.EscapeDataString("[Препарат №2]");
                // The response body is a JSON string that itself holds JSON, so it is parsed a
                // second time.
                var fields = JToken.Parse((string)site.Json("/Operator/Equipment/GetArticleDetailsAjax?equipment_id=1" + article));
                // Article fields come in four levels, numbered 0 to 3 in order.
                Assert.Equal(new[] { 0, 1, 2, 3 }, fields["ArticleFieldsList"].Select(l => (int)l["Level"]));
                Assert.Equal("GTIN(01)", (string)fields["ArticleFieldsList"][0]["Elements"][1]["DisplayName"]);
                var levels = JToken.Parse((string)site.Json(Production + "GetAggregationDetailsAjax?equipment_id=1" + article));
                // Each aggregation level is formatted as "ChildCount Name", e.g. 20 and Упаковка
                // give "20 Упаковка".
                Assert.Equal(new[] { "20 Упаковка", "4 Бандероль", "2 Гофрокороб", "4 Паллета" },
                    levels["AggregationLevels"].Select(l => l["ChildCount"] + " " + l["Name"]));
                Assert.Equal(new[] { "[Препарат №1]", "[Препарат №2]" }, site.Json(Production + "GetArticleListAjax?equipment_id=1").Select(a => (string)a));
            }
        }
    }
}
