/*
 * Serves the operator pages and AJAX endpoints for serial records. It shows one record with a
 * DataMatrix image and links to its parent wrapper or case and its production, and returns a
 * paged, filtered list of records. It also turns a scanned serial into a view URL, and clears a
 * record's parent so it returns to Printed status. Records, batches, wrappers, cases, pallets and
 * productions are looked up through base-class helpers, and AutoMapper copies records into view
 * models. One mapper is built per controller instance in the constructor. Page actions call
 * CheckUser and the Populate helpers first, so the lists those methods place in ViewBag exist when
 * the view renders.
 */
using AutoMapper;
using DataMatrix.net;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Logic;
using Solrifen.WEB.Demo.Models;
using Solrifen.WEB.Demo.Services;
using Solrifen.WEB.Demo.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using System.Data.Entity.Validation;

namespace Solrifen.WEB.Demo.Areas.Operator.Controllers
{
    /// <summary>
    /// The role check applies to every action. The page actions (Index, Batch, View) also run the
    /// base-class CheckUser, but the AJAX actions do not.
    /// </summary>
    [Authorize(Roles = "Оператор")]
    public class SnController : BasicController
    {
        /// <summary>
        /// Built once in the constructor. It is then shared by View, LoadLinkedTablesAjax,
        /// RetrieveAjax and GetSnAjax.
        /// </summary>
        private IMapper _mapper;

        public SnController()
        {
            // Members passed to Ignore are not copied by the mapper. On the label, product_tnved
            // and image are set by hand. On the view model, View sets image, last_change_date,
            // parent_serial and linkedTables, while production_id and retrieve_purpose_text keep
            // their defaults in this controller.
            var config = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<SnDTO, SnLabelModelView>()
                    .Ignore(r => r.product_tnved)
                    .Ignore(r => r.image);
                cfg.CreateMap<SnDTO, SnViewModel>()
                    .Ignore(r => r.image)
                    .Ignore(r => r.linkedTables)
                    .Ignore(r => r.production_id)
                    .Ignore(r => r.retrieve_purpose_text)
                    .Ignore(r => r.last_change_date)
                    .Ignore(r => r.parent_serial);
            });
            // Throws if any destination member is neither mapped nor ignored. A new property on
            // either view model must therefore be mapped or ignored here, or constructing the
            // controller fails on every request.
            config.AssertConfigurationIsValid();
            _mapper = config.CreateMapper();
        }
        // GET: Operator/Sn
        public ActionResult Index()
        {
            ActionResult res;
            // Index returns whatever CheckUser put in res, whether the check passed or not. The
            // Populate calls only fill ViewBag for that result.
            if (!CheckUser(out res))
                return res;
            CheckLicense();
            PopulatePackageStatusList();
            PopulateRetrievePurpose();
            return res;
        }

        [HttpGet]
        public ActionResult Batch(int? id)
        {
            ActionResult res;
            // If the check fails, the Index view is passed as the fallback result.
            if (!CheckUser(out res, View("Index")))
                return res;
            CheckLicense();
            PopulatePackageStatusList();
            PopulateRetrievePurpose();
            PopulateOperationList();

            // When the id matches a batch, the Index view is rendered with that batch's id and
            // serial as its model. A null id or an unknown batch falls through to the default view
            // for Batch.
            if (id != null)
            {
                var batch = GetBatchByID(id);
                if (batch != null)
                {
                    var batchModel = new BatchViewModel() { batch_id = batch.batch_id, batch_serial = batch.batch_serial };
                    return View("Index", batchModel);
                }
            }

            return View();
        }

        // GET: Operator/Sn/GetPackageUrlAjax
        public ActionResult GetPackageUrlAjax(string serial)
        {
            // This failure response is returned for an empty serial, for a length matching neither
            // package constant, and when no lookup finds a match.
            ActionResult res = Json(new { success = false }, JsonRequestBehavior.AllowGet);
            if (String.IsNullOrEmpty(serial))
                return res;
            // The serial's length alone picks the search. A SimplePackage-length serial is looked
            // up only as a pack. A TransportPackage-length serial is tried as a wrapper, then a
            // case, then a pallet.
            if (serial.Length == PackageSerialLength.SimplePackage)
            {
                res = GetPacketUrl(serial, res);
            }
            else if (serial.Length == PackageSerialLength.TransportPackage)
            {
                res = GetWrapperOrCaseOrPalletUrl(serial, res);
            }
            return res;
        }

        /// <summary>
        /// Each helper in the chain receives the failure response. It either replaces it with a
        /// success response carrying the URL of the first match, or hands it to the next lookup.
        /// </summary>
        private ActionResult GetWrapperOrCaseOrPalletUrl(string serial, ActionResult res)
        {
            var wrapper = GetWrapperBySerial(serial);
            if (wrapper != null)
            {
                var url = Url.Action("View", "Wrapper", new { id = wrapper.id });
                res = Json(new { success = true, url }, JsonRequestBehavior.AllowGet);
            }
            else
            {
                res = GetCaseOrPalletUrl(serial, res);
            }

            return res;
        }

        private ActionResult GetCaseOrPalletUrl(string serial, ActionResult res)
        {
            var case_var = GetCaseBySerial(serial);
            if (case_var != null)
            {
                var url = Url.Action("View", "Case", new { id = case_var.id });
                res = Json(new { success = true, url }, JsonRequestBehavior.AllowGet);
            }
            else
            {
                res = GetPalletUrl(serial, res);
            }

            return res;
        }

        private ActionResult GetPalletUrl(string serial, ActionResult res)
        {
            // Last step of the chain: if no pallet matches, the failure response passed in is
            // returned unchanged.
            var pallet = GetPalletBySerial(serial);
            if (pallet != null)
            {
                var url = Url.Action("View", "Pallet", new { id = pallet.id });
                res = Json(new { success = true, url }, JsonRequestBehavior.AllowGet);
            }

            return res;
        }

        private ActionResult GetPacketUrl(string serial, ActionResult res)
        {
            var sn = GetSnBySerial(serial);
            if (sn != null)
            {
                var url = Url.Action("View", "Sn", new { id = sn.id });
                res = Json(new { success = true, url }, JsonRequestBehavior.AllowGet);
            }

            return res;
        }

        // GET: Operator/Sn/LoadLinkedTablesAjax/5
        public ActionResult LoadLinkedTablesAjax(int? id)
        {
            // Also returned unchanged when id is null.
            ActionResult res = Json(new { success = false, error = "Упаковка не найден" }, JsonRequestBehavior.AllowGet);
            if (id != null)
            {
                var dto = GetSnByID(id);
                // If no pack has this id, the not-found response is returned.
                if (dto == null)
                    return res;
                var model = _mapper.Map<SnViewModel>(dto);
                LoadLinkedTables(dto, model);
                // Each link is flattened to a positional array of table, info and url, so the
                // client reads entries by index. The parent link, if any, comes before the
                // production link.
                res = Json(new { success = true, tables = model.linkedTables.Select(c => new[] { c.table, c.info, c.url }) }, JsonRequestBehavior.AllowGet);
            }

            return res;
        }

        /// <summary>
        /// The parent link is appended before the production link. model.linkedTables must already
        /// be a list, because the mapper ignores it and these helpers only call Add.
        /// </summary>
        private void LoadLinkedTables(SnDTO dto, SnViewModel model)
        {
            LoadParent(dto, model);
            LoadProduction(dto, model);
        }

        private void LoadParent(SnDTO dto, SnViewModel model)
        {
            // A parent link needs both parent_id and parent_type. Types other than Wrapper or Case
            // add nothing.
            if (dto.parent_id == null)
                return;
            if (dto.parent_type == null)
                return;
            if (dto.parent_type.Value == (int)PackageType.eType.Wrapper)
            {
                AddLinkToWrapper(dto.parent_id.Value, model);
            }
            else if(dto.parent_type.Value == (int)PackageType.eType.Case)
            {
                AddLinkToCase(dto.parent_id.Value, model);
            }
        }

        private void LoadProduction(SnDTO dto, SnViewModel model)
        {
            // The production is looked up by the record's batch_id, not by a separate production
            // id.
            var prod = GetProductionByID(dto.batch_id);
            if (prod != null)
            {
                model.linkedTables.Add(new LinkedTableViewModel()
                {
                    table = "Производство",
                    info = prod.order_name,
                    url = Url.Action("View", "Production", new { id = prod.id })
                });
            }
        }

        /// <summary>
        /// Adds nothing when no wrapper has this id, so a dangling parent_id silently yields no
        /// parent link.
        /// </summary>
        private void AddLinkToWrapper(int id, SnViewModel model)
        {
            var wrapper = GetWrapperByID(id);
            if (wrapper != null)
            {
                model.linkedTables.Add(new LinkedTableViewModel()
                {
                    table = PackageType.Description(PackageType.eType.Wrapper),
                    info = wrapper.serial,
                    url = Url.Action("View", "Wrapper", new { id = wrapper.id })
                });
            }
        }

        private void AddLinkToCase(int id, SnViewModel model)
        {
            var case_var = GetCaseByID(id);
            if (case_var != null)
            {
                model.linkedTables.Add(new LinkedTableViewModel()
                {
                    table = PackageType.Description(PackageType.eType.Case),
                    info = case_var.serial,
                    url = Url.Action("View", "Case", new { id = case_var.id })
                });
            }
        }


        // GET: Operator/Sn/View/5
        [HttpGet]
        public ActionResult View(int? id)
        {
            ActionResult res;
            // HttpNotFound is the fallback when the user check fails. When id is null, the record
            // is missing, or an exception is caught, the action also ends by returning the res
            // that CheckUser set.
            if (!CheckUser(out res, HttpNotFound()))
                return res;
            PopulateRetrievePurpose();
            CheckLicense();
            if (id != null)
            {
                try
                {
                    var dto = GetSnByID(id);
                    if (dto != null)
                    {
                        var model = _mapper.Map<SnDTO, SnViewModel>(dto);
                        // Filled by hand because the mapping ignores it. It takes the record's
                        // date.
                        model.last_change_date = dto.date;

                        // The label is mapped from the same record and gets the TNVED code from
                        // the base-class settings. The text from its ToString is what the
                        // DataMatrix encodes, and the image is stored as a base64 string.
                        var label = _mapper.Map<SnDTO, SnLabelModelView>(dto);
                        label.product_tnved = settingsDto.tnved;
                        model.image = GetDataMatrixCode(label.ToString());
                        // Resolves the parent the same way LoadParent does, but keeps only the
                        // serial. A Wrapper or Case parent therefore appears both as parent_serial
                        // and in the linked tables.
                        if (dto.parent_id != null && dto.parent_type != null)
                        {
                            if (dto.parent_type == (int)PackageType.eType.Wrapper) 
                            {
                                var wrapper = GetWrapperByID(dto.parent_id);
                                if (wrapper != null)
                                    model.parent_serial = wrapper.serial;
                            }
                            else if (dto.parent_type == (int)PackageType.eType.Case)
                            {
                                var case_var = GetCaseByID(dto.parent_id);
                                if (case_var != null)
                                    model.parent_serial = case_var.serial;
                            }
                        }
                        
                        LoadLinkedTables(dto, model);
                        return View(model);
                    }
                }
                catch (DbEntityValidationException ex)
                {
                    // Errors are only added to ModelState. Control then falls through to return
                    // res, the result CheckUser set, rather than this view.
                    ModelState.AddModelError("", ValidationExceptionParser.Parse(ex));
                }
                catch (Exception ex)
                {
                    ModelState.AddModelError("", ex.Message);
                }
                
            }
            return res;
        }

        // GET: Operator/Sn/RetrieveAjax/5
        public ActionResult RetrieveAjax(int? id)
        {
            ActionResult res;
            var sn = GetSnByID(id);
            if (sn != null)
            {
                // Only Shipped or Printed records can be retrieved. Any other status returns an
                // error that names the record's current status description.
                if (new List<int>() { (int)PackageStatus.eStatus.Shipped, (int)PackageStatus.eStatus.Printed }.Contains(sn.status))
                {
                    // The parent's child count is lowered only when both parent fields are set and
                    // the type is Case or Wrapper. Other parent types are detached without
                    // touching any count.
                    if (sn.parent_id != null && sn.parent_type != null)
                    {
                        if (sn.parent_type.Value == (int)PackageType.eType.Case)
                        {
                            var case_var = GetCaseByID(sn.parent_id);
                            if (case_var != null)
                            {
                                // The count is clamped at zero. A case with child_amount 1 goes to
                                // 0, and one already at 0 goes to -1 and is reset to 0.
                                case_var.child_amount--;
                                if (case_var.child_amount < 0)
                                    case_var.child_amount = 0;
                            }
                        }
                        else if (sn.parent_type.Value == (int)PackageType.eType.Wrapper)
                        {
                            var wrapper = GetWrapperByID(sn.parent_id);
                            if (wrapper != null)
                            {
                                wrapper.child_amount--;
                                if (wrapper.child_amount < 0)
                                    wrapper.child_amount = 0;
                            }
                        }
                    }

                    // Both Shipped and Printed records end as Printed with no parent.
                    sn.status = (byte)PackageStatus.eStatus.Printed;
                    sn.parent_id = null;
                    sn.parent_type = null;
                    // Mapped after the changes, so the returned model shows the new status and the
                    // null parent. Ignored members such as image and linkedTables stay at their
                    // defaults.
                    res = Json(new { success = true, sn = _mapper.Map<SnViewModel>(sn) }, JsonRequestBehavior.AllowGet);
                } 
                else
                {
                    res = Json(new { success = false, error = $"Некорректный статус упаковки '{PackageStatus.Description(sn.status)}'" }, JsonRequestBehavior.AllowGet);
                }
            }
            else
            {
                res = Json(new { success = false, error = $"Упаковка не найдена" }, JsonRequestBehavior.AllowGet);
            }
            return res;
        }

        // POST: Operator/Sn/GetPrintedOnlyAjax
        public ActionResult GetPrintedOnlyAjax(TableParams param, int? batch_id)
        {
            // Calls GetListAjax directly, fixing the status to Printed and passing null for every
            // text filter and the batch serial. The HttpPost attribute on GetListAjax only affects
            // routing, not this call.
            return GetListAjax(param, batch_id, null, null, (int)PackageStatus.eStatus.Printed, null, null, null);
        }

        [HttpPost]
        public ActionResult GetListAjax(TableParams param, int? batch_id, string batch_serial, string sn, int? status, string filter_date, string product_gtin, string product_name)
        {
            // The response follows the DataTables server-side format. draw is echoed back,
            // recordsTotal is the unfiltered count, recordsFiltered comes from the filtered query,
            // and start and length select the page.
            var cnt = GetSnCount();
            long filtered_count;
            var sns = GetSnsByFilter(
                PrepareFilter(param, batch_id, batch_serial, sn, status, filter_date, product_gtin, product_name), 
                out filtered_count, param.start, param.length
                )
                .Select(
                c => new string[] {
                    c.date.ToString("dd.MM.yyyy HH:mm:ss"),
                    c.batch_serial,
                    c.serial,
                    c.product_gtin,
                    PackageStatus.Description(c.status),
                    PackageStatus.TableColor(c.status),
                    c.id.ToString(),
                });

            return Json(new
            {
                draw = param.draw,
                recordsTotal = cnt,
                recordsFiltered = filtered_count,
                data = sns
            }, JsonRequestBehavior.AllowGet);
        }

        private static SnFilterDTO PrepareFilter(TableParams param, int? batch_id, string batch_serial, string sn, int? status, string filter_date, string product_gtin, string product_name)
        {
            // Every filter built here sets get_all_if_not_filtered.
            var filter = new SnFilterDTO()
            {
                get_all_if_not_filtered = true,
            };
            // batch_id and status are copied only when they are given. The string filters are
            // copied as received, including null or empty values.
            if (batch_id != null)
            {
                filter.batch_id = batch_id.Value;
            }
            filter.batch_serial = batch_serial;
            filter.serial = sn;
            filter.date = filter_date;
            filter.product_gtin = product_gtin;
            filter.product_name = product_name;
            if (status != null)
            {
                filter.status = (byte)status.Value;
            }

            // Only the first ordering entry is used, so param.order must not be null. A column
            // index outside eColumns sets no sort flag, but the direction is still stored.
            var order = param.order.FirstOrDefault();
            if (order != null)
            {
                if (order.column == (int)eColumns.Date)
                {
                    filter.sort_by_date = true;
                }
                else if(order.column == (int)eColumns.Batch)
                {
                    filter.sort_by_batch = true;
                }
                else if(order.column == (int)eColumns.GTIN)
                {
                    filter.sort_by_product_gtin = true;
                }
                else if (order.column == (int)eColumns.Serial)
                {
                    filter.sort_by_serial = true;
                }
                else if(order.column == (int)eColumns.Status)
                {
                    filter.sort_by_status = true;
                }
                // The comparison ignores case and order.dir must not be null. "ASC" means
                // ascending, and any other value means descending.
                filter.direction_asc = order.dir.ToLower() == "asc";
            }

            return filter;
        }

        /// <summary>
        /// The values are table column positions, 0 for Date through 4 for Status. The client's
        /// order column index is compared against them.
        /// </summary>
        private enum eColumns
        {
            Date,
            Batch,
            Serial,
            GTIN,
            Status,
        }

        /// <summary>
        /// Parses an exact six-character hex RRGGBB string with no leading '#'. For example,
        /// "FF8000" gives red 255, green 128 and blue 0. A wrong length or a bad hex pair throws
        /// ArgumentException.
        /// </summary>
        private static Color GetColorFromString(string colorAsString)
        {
            if (colorAsString.Length != 6)
            {
                throw new ArgumentException("Invalid color string!");
            }
            int red;
            if (!int.TryParse(colorAsString.Substring(0, 2), NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out red))
            {
                throw new ArgumentException("Invalid color string!");
            }
            int green;
            if (!int.TryParse(colorAsString.Substring(2, 2), NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out green))
            {
                throw new ArgumentException("Invalid color string!");
            }
            int blue;
            if (!int.TryParse(colorAsString.Substring(4, 2), NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out blue))
            {
                throw new ArgumentException("Invalid color string!");
            }
            return Color.FromArgb(red, green, blue);
        }

        /// <summary>
        /// Builds encoder options from switch-style keys: -b and -f are hex colours, -s is the
        /// module size and -m the margin. Absent keys keep the encoder defaults, and a non-numeric
        /// size or margin throws.
        /// </summary>
        static DmtxImageEncoderOptions GetEncoderOptions(SortedDictionary<string, string> argumentList)
        {
            var options = new DmtxImageEncoderOptions();

            if (argumentList.ContainsKey("-b"))
            {
                options.BackColor = SnController.GetColorFromString(argumentList["-b"]);
            }
            if (argumentList.ContainsKey("-f"))
            {
                options.ForeColor = SnController.GetColorFromString(argumentList["-f"]);
            }
            if (argumentList.ContainsKey("-s"))
            {
                var moduleSize = options.ModuleSize;

                if (!int.TryParse(argumentList["-s"], out moduleSize))
                {
                    throw new Exception("Invalid symbol size!");
                }

                options.ModuleSize = moduleSize;
            }
            if (argumentList.ContainsKey("-m"))
            {
                var marginSize = options.MarginSize;

                if (!int.TryParse(argumentList["-m"], out marginSize))
                {
                    throw new Exception("Invalid symbol size!");
                }

                options.MarginSize = marginSize;
            }

            return options;
        }

        // GET: Operator/Sn/GetSnAjax/5
        [HttpGet]
        public ActionResult GetSnAjax(int id)
        {
            // When no record matches, the response is a JSON empty string. Otherwise the label is
            // first serialized with Newtonsoft and that string is wrapped by Json again, so the
            // client receives a JSON string that must be parsed a second time.
            var res = "";
            var dto = GetSnByID(id);
            if (dto != null)
            {
                var label = _mapper.Map<SnDTO, SnLabelModelView>(dto);
                // The text for the code is taken from label.ToString() before image is assigned.
                // The label then includes the base64 image when serialized, with dates written as
                // yyyy-MM-dd HH:mm:ss.
                label.image = GetDataMatrixCode(label.ToString());
                res = JsonConvert.SerializeObject(label, new IsoDateTimeConverter() { DateTimeFormat = "yyyy-MM-dd HH:mm:ss" });
            }
            return Json(res, JsonRequestBehavior.AllowGet);
        }

        // GET: Operator/Sn/GetSnBySerialAjax?serial=...
        [HttpGet]
        public ActionResult GetSnBySerialAjax(string serial)
        {
            ActionResult res = null;
            // The list holds a single lookup result, so the checks reduce to whether that result
            // is non-null. If it is null, res stays null and MVC sends an empty response.
            var sns = new List<SnDTO>() { GetSnBySerial(serial) };
            if (sns != null && sns.Count > 0 && sns[0] != null)
            {
                var dto = sns[0];
                res = Json(new { id = dto.id }, JsonRequestBehavior.AllowGet);
            }
            return res;
        }

        /// <summary>
        /// Encodes the label text into a DataMatrix bitmap with 5-pixel modules, a 5-pixel margin
        /// and a white background. The bitmap is written to a temporary file, read back and
        /// returned as a base64 string of the file's bytes.
        /// </summary>
        private string GetDataMatrixCode(string label)
        {
            // GetTempFileName creates an empty file. The image goes to a separate path with .png
            // appended, which is why both paths are deleted at the end.
            var tempFile = Path.GetTempFileName();
            var tempPath = tempFile + ".png";
            var imageEncoder = new DmtxImageEncoder();
            var encoderOptions = new DmtxImageEncoderOptions
            {
                ModuleSize = 5,
                MarginSize = 5,
                BackColor = Color.White
            };

            var bitmap = imageEncoder.EncodeImage(label, encoderOptions);

            var image = bitmap;
            try
            {
                image.Save(tempPath);
            }
            catch (Exception ex)
            {
                // A failed save is only written to the console, and the method then goes on to
                // open tempPath.
                Console.WriteLine("Error writing to output file: " + ex.Message);
            }
            var fileStream = new FileStream(tempPath, FileMode.Open, FileAccess.Read);
            var bytes = new byte[fileStream.Length];
            // Reads the whole file with a single Read call sized to its length.
            fileStream.Read(bytes, 0, (int)fileStream.Length);
            fileStream.Close();
            System.IO.File.Delete(tempPath);
            System.IO.File.Delete(tempFile);
            return Convert.ToBase64String(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Fills ViewBag.retrievePurpose with three options in the order Normal, Decommissioning,
        /// SelfWriting. Each option's value is the enum's integer as a string and its text comes
        /// from Description. Index, Batch and View call it before rendering.
        /// </summary>
        private void PopulateRetrievePurpose()
        {
            List<SelectListItem> retrievePurpose = new List<SelectListItem>() 
            {
                new SelectListItem {
                    Text = RetrievePurpose.Description(RetrievePurpose.eType.Normal),
                    Value = ((int)RetrievePurpose.eType.Normal).ToString()
                },
                new SelectListItem {
                    Text = RetrievePurpose.Description(RetrievePurpose.eType.Decommissioning),
                    Value = ((int)RetrievePurpose.eType.Decommissioning).ToString()
                },
                new SelectListItem {
                    Text = RetrievePurpose.Description(RetrievePurpose.eType.SelfWriting),
                    Value = ((int)RetrievePurpose.eType.SelfWriting).ToString()
                }
            };
            ViewBag.retrievePurpose = retrievePurpose;
        }

    }
}
