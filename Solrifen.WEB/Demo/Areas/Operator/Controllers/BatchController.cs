/*
 * Operator-only pages for batches: an index page, a JSON feed for its grid, and a batch card. Each
 * action first calls CheckUser, and the work inside runs only when it returns true; the result
 * returned is the one CheckUser set unless the action replaces it. The grid feed maps filter
 * values into a BatchFilterDTO and flattens each batch into a row of strings. The card collects
 * per-level package counts and looks up the production order that holds the batch.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Logic;
using Solrifen.WEB.Demo.Models;
using Solrifen.WEB.Demo.Services;
using Solrifen.WEB.Demo.Util;

namespace Solrifen.WEB.Demo.Areas.Operator.Controllers
{
    /// <summary>
    /// Batches of the demo store (BasicController), each made when its production order starts.
    /// </summary>
    [Authorize(Roles = "Оператор")]
    public class BatchController : BasicController
    {
        // GET: Operator/Batch
        public ActionResult Index()
        {
            // result gets its value from CheckUser and is returned unchanged.
            ActionResult result;
            if (CheckUser(out result))
            {
                CheckLicense();
                PopulateBatchStatusList();
            }

            return result;
        }

        /// <summary>
        /// Row: date, serial, GTIN, product, amount, status text, status colour, card url.
        /// </summary>
        public ActionResult GetListAjax(TableParams param, string batch_serial, string product_gtin, string product_name, int? status)
        {
            long recordsFiltered;
            var filter = new BatchFilterDTO { serial = batch_serial, product_gtin = product_gtin, product_name = product_name, status = status };
            // The grid's start and length are passed as skip and page size, and recordsFiltered
            // gets its value from the same call.
            var data = GetBatchasByFilter(filter, out recordsFiltered, param.start, param.length).Select(c => new[] {
                    c.create_date.ToString("dd.MM.yyyy HH:mm:ss"),
                    c.batch_serial,
                    c.product_gtin,
                    c.product_name,
                    c.sn_amount.ToString(),
                    BatchStatus.Description(c.batch_status),
                    BatchStatus.ListColor(c.batch_status),
                    GetUrlForBatch(c.batch_id) }).ToList();

            // draw echoes the request number so the grid can match each reply to its request;
            // AllowGet is needed because MVC refuses JSON to GET by default.
            return Json(new {
                draw = param.draw,
                recordsTotal = BatchasCount(),
                recordsFiltered = recordsFiltered,
                data = data,
            }, JsonRequestBehavior.AllowGet);
        }

        [HttpGet]
        public ActionResult View(int? id)
        {
            ActionResult result;
            // HttpNotFound is handed to CheckUser; if no batch has this id, result stays as
            // CheckUser set it.
            if (CheckUser(out result, HttpNotFound()))
            {
                CheckLicense();

                // id may be null and is passed on as is, like to the four count calls below.
                var dto = GetBatchByID(id);
                if (dto != null)
                {
                    // A null shelf date becomes DateTime.MinValue; each count is a separate lookup
                    // by the same id.
                    var model = new BatchViewModel
                    {
                        batch_id = dto.batch_id,
                        batch_serial = dto.batch_serial,
                        create_date = dto.create_date,
                        batch_status = dto.batch_status,
                        production_id = dto.production_id,
                        product_gtin = dto.product_gtin,
                        product_name = dto.product_name,
                        sn_amount = dto.sn_amount,
                        user_name = dto.user_name,
                        user_login = dto.user_login,
                        product_shelf_date = dto.product_shelf_date ?? DateTime.MinValue,
                        sn_count = GetSnsCountByBatchID(id),
                        wrapper_count = GetWrappersCountByBatchID(id),
                        case_count = GetCasesCountByBatchID(id),
                        pallet_count = GetPalletsCountByBatchID(id)
                    };
                    // "Packet" reaches the Sn controller through the area's route.
                    var counts = new[] { model.sn_count, model.wrapper_count, model.case_count, model.pallet_count };
                    // types and counts are parallel arrays: index i pairs a package level with its
                    // count, and their order is the order of the rows on the card.
                    var types = new[] { PackageType.eType.Packet, PackageType.eType.Wrapper, PackageType.eType.Case, PackageType.eType.Pallet };
                    for (int i = 0; i < types.Length; i++)
                        model.productionItems.Add(new BatchProductionItemViewModel { controller = types[i].ToString(), type_text = PackageType.Description(types[i]), amount = counts[i] });
                    // The demo's batch keeps no production_id; its order holds the batch_id.
                    var prod = GetProduction(new ProductionFilterDTO()).FirstOrDefault(p => p.batch_id == dto.batch_id);
                    // When no order holds this batch, the card has no linked table.
                    if (prod != null)
                        model.linkedTables.Add(new LinkedTableViewModel { table = "Производство", info = prod.order_name, url = Url.Action("View", "Production", new { id = prod.id }) });
                    // A BatchViewModel cannot convert to int?, so this calls
                    // Controller.View(object), not this controller's View action.
                    result = View(model);
                }
            }

            // result is the card when the batch exists, otherwise whatever CheckUser set.
            return result;
        }
    }
}
