/*
 * Serves the operator pages and JSON endpoints for pallets: listing, viewing, creating and
 * deleting them, and moving cases into and out of them. The constructor builds one validated
 * AutoMapper configuration, and every PalletViewModel or ChildViewModel returned by an action is
 * produced through it. Packing state lives in four fields that the actions change together: a
 * case's parent_id and status, and the pallet's child_amount and status. AddChild, RemoveChild,
 * ResetParent and RetrieveChildAjax each update these fields as a unit. Table requests are turned
 * into a PalletFilterDTO by PrepareFilter and come back as rows of strings. Page actions call
 * CheckUser first, which supplies the returned result, and then CheckLicense and the Populate
 * helpers.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Solrifen.WEB.Demo.Models;
using Solrifen.WEB.Demo.Services;
using Solrifen.WEB.Demo.Util;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Logic;

namespace Solrifen.WEB.Demo.Areas.Operator.Controllers
{
    /// <summary>
    /// The role requirement is set on the class, so it applies to every action, including the JSON
    /// endpoints.
    /// </summary>
    [Authorize(Roles = "Оператор")]
    public class PalletController : BasicController
    {
        /// <summary>
        /// Assigned once in the constructor and used by all actions of this controller instance.
        /// </summary>
        private IMapper mapper;

        public PalletController()
        {
            // The first map ignores id when going from view model to DTO. Its ReverseMap side
            // ignores linkedTables, product_tnved, company_code, level, child_type_text and image,
            // which View and LoadLinkedTables fill in after mapping.
            var cfg = new MapperConfiguration(c => {
                c.CreateMap<PalletViewModel, PalletDTO>()
                    .Ignore(d => d.id)
                    .ReverseMap()
                    .Ignore(d => d.linkedTables)
                    .Ignore(d => d.product_tnved)
                    .Ignore(d => d.company_code)
                    .Ignore(d => d.level)
                    .Ignore(d => d.child_type_text)
                    .Ignore(d => d.image);

                // Used by PopulateChildList to build the case list shown on the pallet page.
                c.CreateMap<CaseDTO, CaseViewModel>()
                    .Ignore(d => d.product_tnved)
                    .Ignore(d => d.linkedTables)
                    .Ignore(d => d.product_tnved)
                    .Ignore(d => d.company_code)
                    .Ignore(d => d.level)
                    .Ignore(d => d.image);

                // Builds a single table row for AddChildAjax. The type is always Case whatever the
                // source, and the status text and colour are both derived from src.status.
                c.CreateMap<CaseDTO, ChildViewModel>()                    
                    .ForMember(d => d.id, opt => opt.MapFrom(src => src.id))
                    .ForMember(d => d.serial, opt => opt.MapFrom(src => src.serial))
                    .ForMember(d => d.type, opt => opt.MapFrom(src => (int)PackageType.eType.Case))
                    .ForMember(d => d.type_text, opt => opt.MapFrom(src => PackageType.Description(PackageType.eType.Case)))
                    .ForMember(d => d.status, opt => opt.MapFrom(src => src.status))
                    .ForMember(d => d.status_text, opt => opt.MapFrom(src => PackageStatus.Description(src.status)))
                    .ForMember(d => d.status_color, opt => opt.MapFrom(src => PackageStatus.TableColor(src.status)));
            });

            // Throws if any destination member is neither mapped nor ignored, so a property added
            // to one of these view models without a matching rule makes constructing the
            // controller fail.
            cfg.AssertConfigurationIsValid();
            mapper = cfg.CreateMapper();
        }

        // GET: Operator/Pallet
        public ActionResult Index()
        {
            // The value returned in both branches is whatever CheckUser put in result; the body
            // only runs the license check and fills the status and operation lists.
            if (CheckUser(out ActionResult result))
            {
                CheckLicense();

                PopulatePackageStatusList();
                PopulateOperationList();
            }
            return result;
        }

        /// <summary>
        /// Both out values are assigned on every path. dto keeps the found pallet even when Unpack
        /// refuses it, and description always explains the bool result. An empty serial and an
        /// unknown serial both return false before Unpack is reached.
        /// </summary>
        public bool UnpackPallet(string serial, out PalletDTO dto, out string description)
        {
            dto = null;
            description = "";
            bool result;

            if (!String.IsNullOrEmpty(serial))
            {
                dto = GetPalletBySerial(serial);
                if (dto != null)
                {                    
                    result = Unpack(dto, out description);
                }
                else
                {
                    result = false;
                    description = $"{PackageType.Description(PackageType.eType.Pallet)} не найдена";
                }
            }
            else
            {
                result = false;
                description = $"Серийный номер не задан";
            }
            return result;
        }

        /// <summary>
        /// Values 0 to 4 match the first five cells of each row built in GetListAjax (date, batch
        /// serial, serial, child amount, status). PrepareFilter compares the table's sort column
        /// index against them, so their order must follow the row layout.
        /// </summary>
        private enum eColumns
        {
            Date,
            Batch,
            Serial,
            ChildAmount,
            Status
        }

        /// <summary>
        /// Additions run before removals. A case is added only if it is in Printed status and
        /// removed only if it is Aggregated; ids in any other status are skipped without an error.
        /// The updated pallet is mapped into the response.
        /// </summary>
        public ActionResult Repack(int? id, List<int> addedItems, List<int> removedItems)
        {
            var pallet = GetPalletByID(id);
            if (pallet != null)
            {                
                if (addedItems != null && addedItems.Count > 0)
                {
                    // ToList is needed because ForEach is defined on List and not on IEnumerable.
                    GetCaseByIDs(addedItems).Where(x => x.status == (byte)Solrifen.BLL.Logic.PackageStatus.eStatus.Printed).ToList().ForEach(x => {
                        AddChild(pallet, x); });
                    // A pallet is promoted to Printed only from Empty; a pallet in any other
                    // status keeps that status after gaining cases.
                    if (pallet.status == (byte)Solrifen.BLL.Logic.PackageStatus.eStatus.Empty && pallet.child_amount > 0)
                    {
                        pallet.status = (byte)Solrifen.BLL.Logic.PackageStatus.eStatus.Printed;
                    }
                }
                if (removedItems != null && removedItems.Count > 0)
                {
                    GetCaseByIDs(removedItems).Where(x => x.status == (byte)Solrifen.BLL.Logic.PackageStatus.eStatus.Aggregated).ToList().ForEach(x => {
                        RemoveChild(pallet, x); });
                    // RemoveChild has already set Empty when the count reaches zero, so this step
                    // replaces that with New. For example, removing both cases of a two-case
                    // pallet ends with child_amount 0 and status New.
                    if (pallet.child_amount == 0)
                    {
                        pallet.status = (byte)Solrifen.BLL.Logic.PackageStatus.eStatus.New;
                    }
                }
                return Json(
                    new WebResult
                    {
                        Result = true,
                        Item = mapper.Map<PalletViewModel>(pallet),
                        Description = $"Переупаковка выполнена: {PackageType.Description(PackageType.eType.Pallet)} № {pallet.serial}"
                    }, JsonRequestBehavior.AllowGet);
            }
            return Json(new WebResult { Result = false, Description = $"{PackageType.Description(PackageType.eType.Case)} не найдена" }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Performs the same addition step as Repack, with no removals, and returns a different
        /// description in the result.
        /// </summary>
        public ActionResult Pack(int? id, List<int> addedItems)
        {
            var pallet = GetPalletByID(id);
            if (pallet != null)
            {
                if (addedItems != null && addedItems.Count > 0)
                {
                    GetCaseByIDs(addedItems).Where(x => x.status == (byte)Solrifen.BLL.Logic.PackageStatus.eStatus.Printed).ToList().ForEach(x => {
                        AddChild(pallet, x); });
                    if (pallet.status == (byte)Solrifen.BLL.Logic.PackageStatus.eStatus.Empty && pallet.child_amount > 0)
                    {
                        pallet.status = (byte)Solrifen.BLL.Logic.PackageStatus.eStatus.Printed;
                    }
                }
                return Json(
                    new WebResult
                    {
                        Result = true,
                        Item = mapper.Map<PalletViewModel>(pallet),
                        Description = $"Ручная агрегация: {PackageType.Description(PackageType.eType.Pallet)} № {pallet.serial}"
                    }, JsonRequestBehavior.AllowGet);
            }
            return Json(new WebResult { Result = false, Description = $"{PackageType.Description(PackageType.eType.Case)} не найдена" }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The failure result is built first and replaced only after a pallet is found and deleted.
        /// Before deletion, the pallet_ok counter of the linked production goes down by one.
        /// </summary>
        public ActionResult DeleteAjax(int? id)
        {
            JsonResult result = Json(new { Result = false, Description = "Ошибка удаления" }, JsonRequestBehavior.AllowGet);

            if (id != null)
            {
                PalletDTO dto = GetPalletByID(id);
                if (dto != null)
                {
                    ProductionDTO batch = GetProductionByID(dto.production_id);
                    if (batch != null)
                    {
                        batch.pallet_ok = batch.pallet_ok - 1;
                        // Clamps at zero, so a counter of 0 stays 0 rather than going to -1.
                        if (batch.pallet_ok < 0)
                            batch.pallet_ok = 0;
                    }
                    DeletePallet(id);
                    result = Json(new { Result = true }, JsonRequestBehavior.AllowGet);
                }
            }
            return result;
        }
               
        /// <summary>
        /// Changes both sides at once: the case points to the pallet and becomes Aggregated, while
        /// the pallet's count goes up and its child type is set to Case.
        /// </summary>
        private void AddChild(PalletDTO parent, CaseDTO child)
        {
            child.parent_id = parent.id;
            child.status = (byte)Solrifen.BLL.Logic.PackageStatus.eStatus.Aggregated;
            parent.child_amount++;
            parent.child_type = (byte)PackageType.eType.Case;
        }

        /// <summary>
        /// Reverses AddChild. The count is clamped at zero, and a pallet left with no cases becomes
        /// Empty.
        /// </summary>
        private void RemoveChild(PalletDTO parent, CaseDTO child)
        {
            child.parent_id = null;
            child.status = (byte)Solrifen.BLL.Logic.PackageStatus.eStatus.Printed;
            parent.child_amount--;
            if (parent.child_amount < 0)
                parent.child_amount = 0;
            if (parent.child_amount == 0)
            {
                parent.status = (byte)Solrifen.BLL.Logic.PackageStatus.eStatus.Empty;
            }
        }

        /// <summary>
        /// Updates only the case side. The caller is responsible for the pallet's count and status,
        /// as Unpack does by zeroing them afterwards.
        /// </summary>
        private void ResetParent(CaseDTO dto)
        {
            dto.parent_id = null;
            dto.status = (byte)Solrifen.BLL.Logic.PackageStatus.eStatus.Printed;
        }

        public ActionResult SaveAjax(int? id, int? status, int? child_type, List<int> addedItems, List<int> removedItems)
        {
            ActionResult result = null;
            if (id == null)
            {
                result = Json(new { Result = false, Description = "Идентификатор не задан" }, JsonRequestBehavior.AllowGet);
            }
            return result;
        }

        /// <summary>
        /// Only a pallet in Printed status can be unpacked. Each case found under it goes back to
        /// Printed with no parent, and the pallet ends with child_amount 0 and status Empty. For
        /// example, a Printed pallet holding 3 cases ends with those 3 cases free and the pallet
        /// empty.
        /// </summary>
        private bool Unpack(PalletDTO dto, out string description)
        {
            bool result = true;
            description = "";
            // dto.status is a byte and is widened to int for Contains, so this list acts as an
            // allowed-status set with one entry.
            if ((new List<int> { (int)BLL.Logic.PackageStatus.eStatus.Printed }).Contains(dto.status))
            {
                if (dto.child_amount > 0)
                {
                    GetCasesByParrentID((int)dto.id).ForEach(x => { ResetParent(x); });
                }
                dto.child_amount = 0;
                dto.status = (byte)Solrifen.BLL.Logic.PackageStatus.eStatus.Empty;
                description = $"Распаковка: {PackageType.Description(PackageType.eType.Pallet)} № {dto.serial}";
            }
            else
            {
                result = false;
                // The message names the pallet's current status so the operator can see why the
                // unpack was refused.
                description = $"{PackageType.Description(PackageType.eType.Pallet)} № {dto.serial} в статусе '{PackageStatus.Description(dto.status)}' не может быть распакована";
            }
            return result;
        }

        [HttpGet]
        public ActionResult Batch(int? id)
        {
            // result keeps the value from CheckUser when id is null or no batch is found; only a
            // found batch replaces it.
            if (CheckUser(out ActionResult result, HttpNotFound()))
            {
                CheckLicense();
                PopulatePackageStatusList();
                PopulateOperationList();

                if(id != null)
                {
                    BatchDTO batch = GetBatchByID(id);
                    if (batch != null)
                    {
                        // Reuses the Index view with the batch prefilled, so the list opens
                        // already narrowed to that batch.
                        result = View("Index", new BatchViewModel { batch_id = batch.batch_id, batch_serial = batch.batch_serial });
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Starts from a not-found result. The map ignores linkedTables, so the rows come only from
        /// LoadLinkedTables, and each row is sent as [table, info, url].
        /// </summary>
        public ActionResult LoadLinkedTablesAjax(int? id)
        {
            ActionResult result = Json(new { Result = false, Description = $"{PackageType.Description(PackageType.eType.Pallet)} не найдена" }, JsonRequestBehavior.AllowGet);

            if (id != null)
            {
                PalletDTO dto = GetPalletByID(id);
                if (dto != null)
                {
                    PalletViewModel model = mapper.Map<PalletViewModel>(dto);

                    LoadLinkedTables(dto, model);
                    result = Json(new { Result = true, Data = model.linkedTables.Select(c => new[] { c.table, c.info, c.url }) }, JsonRequestBehavior.AllowGet);
                }
            }
            return result;
        }

        /// <summary>
        /// Each linked source appends one row to model.linkedTables; only the production is added
        /// here.
        /// </summary>
        private void LoadLinkedTables(PalletDTO pallet, PalletViewModel model)
        {
            LoadProduction(pallet, model);
        }

        private void LoadProduction(PalletDTO pallet, PalletViewModel model)
        {
            // A missing production adds no row instead of failing, so the linked table can be
            // empty.
            ProductionDTO dto = GetProductionByID(pallet.production_id);
            if (dto != null)
            {
                model.linkedTables.Add(new LinkedTableViewModel
                {
                    table = "Производство",
                    info = dto.order_name,
                    url = Url.Action("View", "Production", new { id = dto.id })
                });
            }
        }

        /// <summary>
        /// Creating the package is delegated through CmdClient. The response is cast with as, so a
        /// null reply or a reply of another type ends in the generic error result. When no batch
        /// matches the serial, no JSON is built and result stays null.
        /// </summary>
        public ActionResult CreateAjax(string batch_serial)
        {
            ActionResult result = null;
            if (!String.IsNullOrEmpty(batch_serial))
            {
                var batch = GetBatchBySerial(batch_serial);
                if (batch != null)
                {
                    var response = CmdClient.SendRequest(new Protocol.Request.CreatePackageRequest
                    {
                        BatchId = batch.batch_id,
                        PackageType = (byte)PackageType.eType.Pallet
                    }) as Protocol.Response.CreatePackageResponse;
                    if (response != null)
                    {
                        if (response.Result)
                        {
                            result = Json(new { Result = true, Id = response.PackageId }, JsonRequestBehavior.AllowGet);
                        }
                        else
                        {
                            result = Json(new { Result = false, Description = response.Description }, JsonRequestBehavior.AllowGet);
                        }
                    }
                    else
                    {
                        result = Json(new { Result = false, Description = "Ошибка выполнения задания" }, JsonRequestBehavior.AllowGet);
                    }
                }
            }
            else
            {
                result = Json(new { Result = false, Description = "Серия не задана" }, JsonRequestBehavior.AllowGet);
            }
            return result;
        }

        /// <summary>
        /// Only checks the scanned case; neither the case nor the pallet is changed here. The case
        /// must be in Printed status and share the pallet's batch_id, and only then is it returned
        /// as a ChildViewModel row. If id is null, the pallet is missing or the serial is empty,
        /// result stays null.
        /// </summary>
        public ActionResult AddChildAjax(int? id, string serial)
        {
            ActionResult result = null;

            if (id != null)
            {
                PalletDTO pallet = GetPalletByID(id);
                if (pallet != null && !String.IsNullOrEmpty(serial))
                {
                    List<int> availableStatuses = new List<int>
                    {
                        (int)BLL.Logic.PackageStatus.eStatus.Printed
                    };

                    var _case = GetCaseBySerial(serial);
                    if (_case != null)
                    {
                        if (availableStatuses.Contains(_case.status))
                        {
                            if (_case.batch_id == pallet.batch_id)
                            {
                                result = Json(new { Result = true, Item = mapper.Map<ChildViewModel>(_case), Description = $"{PackageType.Description(PackageType.eType.Case)} № {serial} добавлен" }, JsonRequestBehavior.AllowGet);
                            }
                            else
                            {
                                result = Json(new { Result = false, Description = $"{PackageType.Description(PackageType.eType.Case)} № {serial} из другой серии" }, JsonRequestBehavior.AllowGet);
                            }
                        }
                        else
                        {
                            result = Json(new { Result = false, Description = $"{PackageType.Description(PackageType.eType.Case)} № {serial} имеет неподходящий статус '{PackageStatus.Description(_case.status)}'" }, JsonRequestBehavior.AllowGet);
                        }
                    }
                    else
                    {
                        result = Json(new { Result = false, Description = $"Гофрокороб № {serial} не найден" }, JsonRequestBehavior.AllowGet);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Performs the same steps as RemoveChild, applied directly to the case's current parent,
        /// which is found from child.parent_id rather than passed in. The reply carries the case
        /// serial and the updated pallet.
        /// </summary>
        public ActionResult RetrieveChildAjax(int? id)
        {
            ActionResult result = null;
            if (id != null)
            {
                var child = GetCaseByID(id);
                if (child != null)
                {
                    var parent = GetPalletByID(child.parent_id);
                    if (parent != null)
                    {
                        // Clamped at zero; reaching zero marks the pallet Empty, matching
                        // RemoveChild.
                        parent.child_amount--;
                        if (parent.child_amount < 0)
                        {
                            parent.child_amount = 0;
                        }
                        if(parent.child_amount == 0)
                        {
                            parent.status = (byte)Solrifen.BLL.Logic.PackageStatus.eStatus.Empty;
                        }
                        child.status = (byte)Solrifen.BLL.Logic.PackageStatus.eStatus.Printed;
                        child.parent_id = null;
                        result = Json(new { Result = true, serial = child.serial, Item = mapper.Map<PalletViewModel>(parent) }, JsonRequestBehavior.AllowGet);
                    }
                    else
                    {
                        result = Json(new { Result = false, Description = "Упаковка верхнего уровня не найдена" }, JsonRequestBehavior.AllowGet);
                    }
                }
                else
                {
                    result = Json(new { Result = false, Description = "Вложение не найдено" }, JsonRequestBehavior.AllowGet);
                }

            }
            else
            {
                result = Json(new { Result = false, Description = "Идентификатор вложения не задан" }, JsonRequestBehavior.AllowGet);
            }
            return result;
        }

        public ActionResult GetChildListAjax(int? id)
        {
            ActionResult result = null;
            if (id != null)
            {
                List<CaseDTO> list = GetCasesByParrentID((int)id);
                if (list != null)
                {
                    // Each row holds id, type text, serial, the case's own child_amount, status
                    // text and status colour, in that order.
                    var model = list.Select(c => new[] { c.id.ToString(), PackageType.Description(PackageType.eType.Case), c.serial, c.child_amount.ToString(), PackageStatus.Description(c.status), PackageStatus.TableColor(c.status) });
                    result = Json(new { Result = true, Data = model }, JsonRequestBehavior.AllowGet);
                }
            }
            else
            {
                result = Json(new { Result = false, Description = "Паллета не найдена" }, JsonRequestBehavior.AllowGet);
            }
            return result;
        }

        /// <summary>
        /// Checks the user and the license first; a missing id or an unknown pallet each produce
        /// their own failure description.
        /// </summary>
        public ActionResult UnpackAjax(int? id)
        {
            ActionResult result;
            if (CheckUser(out result, HttpNotFound()))
            {
                CheckLicense();
                if (id != null)
                {
                    PalletDTO pallet = GetPalletByID(id);
                    if (pallet != null)
                    {
                        result = Json(new { Result = false, Description = "Not implemented" }, JsonRequestBehavior.AllowGet);
                    }
                    else
                    {
                        result = Json(new { Result = false, Description = $"{PackageType.Description(PackageType.eType.Pallet)} не найдена" }, JsonRequestBehavior.AllowGet);
                    }
                }
                else
                {
                    result = Json(new { Result = false, Description = "Не задан идентификатор" }, JsonRequestBehavior.AllowGet);
                }
            }
            return result;
        }

        [HttpGet]
        public ActionResult View(int? id)
        {
            // result keeps the value from CheckUser unless a pallet is found and its view is
            // built.
            if (CheckUser(out ActionResult result, HttpNotFound()))
            {
                CheckLicense();
                PopulateOperationList();
                if (id != null)
                {
                    PalletDTO dto = GetPalletByID(id);
                    if (dto != null)
                    {
                        // Runs before mapping so the ViewBag list is ready, and its count then
                        // replaces the mapped child_amount; the page shows the number of cases
                        // actually found under the pallet, not the stored counter.
                        var child_amount = PopulateChildList(id);
                        var model = mapper.Map<PalletDTO, PalletViewModel>(dto);
                        model.company_code = settingsDto.company_id;
                        model.level = 3;
                        // The barcode is generated from model.ToString() after company_code and
                        // level are set, so those assignments must come first.
                        model.image = Solrifen.WEB.Util.BarCodeHelper.GetBarCode(model.ToString());
                        model.child_amount = child_amount;
                        model.product_tnved = settingsDto.tnved;
                        LoadLinkedTables(dto, model);
                        result = View(model);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// draw is sent back unchanged with each response. recordsTotal counts all pallets, while
        /// recordsFiltered comes from the filtered query that start and length page through.
        /// </summary>
        public ActionResult GetListAjax(TableParams param, int? batch_id, string batch_serial, string sn, int? status, string filter_date, string product_gtin, string product_name)
        {
            var recordsTotalAmount = GetPalletCount();

            var query = GetPalletsByFilter(PrepareFilter(param, batch_id, batch_serial, sn, status, filter_date, product_gtin, product_name), out long recordsFilteredAmount, skip: param.start, pageSize: param.length);

            // Seven cells per row. The first five follow eColumns, followed by the status colour
            // and the pallet id.
            var data = query.Select(c => new[]
            {
                c.create_date.ToString("dd.MM.yyyy HH:mm:ss"),
                c.batch_serial,
                c.serial,
                c.child_amount.ToString(),
                PackageStatus.Description(c.status),
                PackageStatus.TableColor(c.status),
                c.id.ToString()
            });

            return Json(new
            {
                draw = param.draw,
                recordsTotal = recordsTotalAmount,
                recordsFiltered = recordsFilteredAmount,
                data = data
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// get_all_if_not_filtered is set, so the filter returns all pallets when no criteria are
        /// given. Only the first sort entry is used, and param.order must not be null.
        /// </summary>
        private static PalletFilterDTO PrepareFilter(TableParams param, int? batch_id, string batch_serial, string sn, int? status, string filter_date, string product_gtin, string product_name)
        {
            var filter = new PalletFilterDTO
            {
                get_all_if_not_filtered = true,
                batch_id = batch_id,
                batch_serial = batch_serial,
                serial = sn,
                date = filter_date,
                product_gtin = product_gtin,
                product_name = product_name,
                status = status
            };

            var order = param.order.FirstOrDefault();
            if (order != null)
            {
                // An index outside eColumns sets no sort flag, but the direction below is still
                // applied. For example, column 3 with dir "DESC" sets sort_by_child_amount and
                // direction_asc false, since the comparison is case-insensitive through ToLower.
                if (order.column == (int)eColumns.Date)
                {
                    filter.sort_by_date = true;
                }
                else if (order.column == (int)eColumns.Batch)
                {
                    filter.sort_by_batch = true;
                }
                else if (order.column == (int)eColumns.Serial)
                {
                    filter.sort_by_serial = true;
                }
                else if (order.column == (int)eColumns.Status)
                {
                    filter.sort_by_status = true;
                }
                else if (order.column == (int)eColumns.ChildAmount)
                {
                    filter.sort_by_child_amount = true;
                }
                filter.direction_asc = order.dir.ToLower() == "asc";
            }
            return filter;
        }

        /// <summary>
        /// A null id leaves an empty list, so ViewBag.ChildList is always set and the returned
        /// count is 0 in that case.
        /// </summary>
        private int PopulateChildList(int? id)
        {
            List<CaseViewModel> childList = new List<CaseViewModel>();
            if (id != null)
            {
                var items = GetCasesByParrentID((int)id);
                childList = mapper.Map<List<CaseDTO>, List<CaseViewModel>>(items);
            }            
            ViewBag.ChildList = childList;
            return childList.Count;
        }

        public ActionResult GetPrinterSettings()
        {            
            // View("Index") is built before CheckUser is called and passed as its fallback. The
            // body is empty, so the action returns whatever CheckUser placed in result.
            if (CheckUser(out ActionResult result, View("Index")))
            {
            }
            return result;
        }

        public ActionResult PrintLabelAjax(int? printer_id, int? template_id, int? item_id)
        {
            // As in GetPrinterSettings, the returned value comes only from CheckUser, and the
            // printer, template and item ids are not read.
            if (CheckUser(out ActionResult result, View("Index")))
            {
            }
            return result;
        }        
    }
}
