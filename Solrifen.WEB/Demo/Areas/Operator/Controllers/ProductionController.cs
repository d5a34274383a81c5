/*
 * Serves the operator's screens for production orders: creating, editing, viewing, deleting,
 * starting, stopping and pausing them, and listing orders, equipment, medicines and articles for
 * client-side tables. Form actions map between ProductionViewModel and ProductionDTO through one
 * AutoMapper instance built in the constructor, then read and write through helpers inherited from
 * BasicController. Line commands go out as protocol requests, either through CmdClient or through
 * inherited wrappers. After a command, the order is read again so the reply carries its current
 * status, text and color. Statistics exports are written to a temp folder and then streamed back
 * by Download, which deletes each file after sending it.
 */
using AutoMapper;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Logic;
using Solrifen.Common.Enums;
using Solrifen.Protocol.Logic;
using Solrifen.Protocol.Request;
using Solrifen.Protocol.Response;
using Solrifen.WEB.Demo.Models;
using Solrifen.WEB.Demo.Services;
using Solrifen.WEB.Demo.Util;
using Solrifen.WEB.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using StatisticCollector;
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.IO;
using System.Linq;
using System.Web.Mvc;

namespace Solrifen.WEB.Demo.Areas.Operator.Controllers
{
    /// <summary>
    /// Only users in the "Оператор" role reach these actions; every action below relies on the base
    /// class for the rest of its user and license checks.
    /// </summary>
    [Authorize(Roles = "Оператор")]
    public class ProductionController : BasicController
    {
        #region Колонки таблицы
        /// <summary>
        /// Each value is the index of a cell in the row array built by GetListAjax, so a client's
        /// sort column index maps straight to a sort flag. For example, column 7 holds batch_serial
        /// and matches Batch = 7. Index 6 (equipment_id) has no member, so sorting on it sets no
        /// flag.
        /// </summary>
        private enum eColumns { Id, Date, Product, GTIN, Batch = 7, Status = 8, Amount = 4, Equipment = 5 };
        /// <summary>
        /// Column indices of the counterparty table used by PrepareFilter; Id (5) has no matching
        /// sort branch.
        /// </summary>
        private enum eCounterpartyColumns { Name, Address, Inn, Identifier, Kpp, Id };
        #endregion Колонки таблицы

        /// <summary>
        /// Built once per controller instance in the constructor and shared by every action that
        /// converts between the view model and the DTO.
        /// </summary>
        private readonly IMapper mapper;
        /// <summary>
        /// Cache for TempFolderPath; empty until the property is first read.
        /// </summary>
        private string tempFolderPath;
        /// <summary>
        /// Resolves ~/Content/Temp/ to a physical folder on first use and creates it if missing.
        /// Later reads in the same controller instance reuse the cached value. Both export actions
        /// write here, and Download only serves files inside this folder.
        /// </summary>
        private string TempFolderPath
        {
            get
            {
                if (string.IsNullOrWhiteSpace(tempFolderPath))
                {
                    tempFolderPath = Server.MapPath("~/Content/Temp/");
                    if (!Directory.Exists(tempFolderPath))
                    {
                        Directory.CreateDirectory(tempFolderPath);
                    }
                }

                return tempFolderPath;
            }
        }

        /// <summary>
        /// Sets up the two-way mapping and the date pattern shared by the views.
        /// </summary>
        public ProductionController()
        {
            MapperConfiguration cfg = new MapperConfiguration(c =>
            {
                // The ignored view-model members are not copied from the DTO; the actions fill
                // AlphabetList, LettersList, articleList and product_tnved themselves after
                // mapping. error_type becomes its text description, and batch_create_date becomes
                // a "yyyy-MM-dd HH:mm:ss" string for display.
                c.CreateMap<ProductionDTO, ProductionViewModel>()
                    .Ignore(r => r.AlphabetList)
                    .Ignore(r => r.product_tnved)
                    .Ignore(r => r.articleList)
                    .Ignore(r => r.LettersList)
                    .Ignore(r => r.wrapper_rest)
                    .Ignore(r => r.case_rest)
                    .Ignore(r => r.pallet_rest)
                    .Ignore(r => r.from_erp_id)
                    .ForMember(d => d.error_type, opt => opt.MapFrom(src => Solrifen.BLL.Logic.ErrorType.Description(src.error_type)))
                    .ForMember(d => d.article, opt => opt.MapFrom(src => ArticleHelper.Decorate(src.article)))
                    .ForMember(d => d.batch_create_date, opt => opt.MapFrom(src => src.batch_create_date.ToString("yyyy-MM-dd HH:mm:ss")))
                    ;

                // On the way back, error_type and batch_create_date are left untouched because the
                // view model holds them only as display strings. The article passes through
                // ArticleHelper.Clean, the counterpart of Decorate in the forward map.
                c.CreateMap<ProductionViewModel, ProductionDTO>()
                    .Ignore(r => r.error_type)
                    .Ignore(r => r.batch_create_date)
                    .ForMember(d => d.article, opt => opt.MapFrom(src => ArticleHelper.Clean(src.article)))
                    ;
            });
            // AutoMapper throws here if any destination member is neither mapped nor ignored, so
            // adding a property to either type without updating these maps fails when the
            // controller is created.
            cfg.AssertConfigurationIsValid();
            mapper = cfg.CreateMapper();
            //Date format settings
            var setDateFormat = settingsDto.expiry_date_format;
            // ViewBag.DatePattern is set only when an expiry date format is configured; otherwise
            // views get no pattern.
            if (setDateFormat.HasValue)
            {
                ViewBag.DatePattern = DateFormatConverter.FormatToString((Common.Enums.DateFormat)setDateFormat.Value);
            }
        }


        /// <summary>
        /// Выдает список заданий
        /// </summary>
        /// <returns></returns>
        public ActionResult Index()
        {
            // CheckUser supplies res through its out parameter. Index returns that result
            // unchanged, after the license check and after the status list for the filter has been
            // prepared.
            ActionResult res;
            if (CheckUser(out res))
            {
                CheckLicense();
                PopulateProductionStatusList();

            }
            return res;
        }

        [HttpGet]
        public ActionResult NeedReloadAjax(List<Int32> ids)
        {
            // Returns one six-cell row per requested id: status text, numeric status, list color,
            // progress, batch serial and id. The client can then refresh those rows in place. The
            // cell order is part of the contract with the page script.
            List<ProductionDTO> productionList = GetProductionByIDs(ids);

            IEnumerable<string[]> str = productionList.Select(c => new string[]
            {
                ProductionStatus.Description(c.status),
                c.status.ToString(),
                ProductionStatus.ListColor(c.status),
                c.progress.ToString(),
                c.batch_serial,
                c.id.ToString(),
            }
            );
            return Json(new { data = str }, JsonRequestBehavior.AllowGet);
        }

        #region counterparty

        /// <summary>
        /// Replies in the DataTables envelope (draw echoed back, two counts and data) with zero
        /// counts and an empty list, whatever the filters are.
        /// </summary>
        public ActionResult GetCounterpartyListAjax(TableParams param, string filter_name, string filter_address, string filter_inn, string filter_identifier, string filter_kpp)
        {
            long recordsTotal = 0;
            long recordsFiltered = 0;
            IEnumerable<CounterpartyDTO> result = new List<CounterpartyDTO>();
            return Json(new { draw = param.draw, recordsTotal = recordsTotal, recordsFiltered = recordsFiltered, data = result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Turns counterparty filter fields and the first requested sort column into a
        /// CounterpartyFilterDTO. At most one sort_by flag is set, and none for the Id column.
        /// </summary>
        private static CounterpartyFilterDTO PrepareFilter(TableParams param, string filter_name, string filter_address, string filter_inn, string filter_identifier, string filter_kpp)
        {
            var filter = new CounterpartyFilterDTO()
            {
                name = filter_name,
                address = filter_address,
                inn = filter_inn,
                identifier = filter_identifier,
                kpp = filter_kpp
            };

            // Only the first ordering entry is used; with no ordering the filter keeps its default
            // sort and direction.
            var colum = param.order.FirstOrDefault();
            if (colum != null)
            {
                if (colum.column == (int)eCounterpartyColumns.Name)
                    filter.sort_by_name = true;
                else if (colum.column == (int)eCounterpartyColumns.Address)
                    filter.sort_by_address = true;
                else if (colum.column == (int)eCounterpartyColumns.Inn)
                    filter.sort_by_inn = true;
                else if (colum.column == (int)eCounterpartyColumns.Identifier)
                    filter.sort_by_identifier = true;
                else if (colum.column == (int)eCounterpartyColumns.Kpp)
                    filter.sort_by_kpp = true;

                // The direction is ascending only for "asc" in any letter case; "desc" or any
                // other value gives descending.
                filter.direction_asc = colum.dir.ToLower() == "asc";
            }
            return filter;
        }

        public ActionResult GetOrdersAjax(TableParams param)
        {

            return null;
        }
        #endregion counterparty

        #region Ajax

        public ActionResult Gtin2ArticleLoadAjax(string gtin)
        {
            return null;
        }

        /// <summary>
        /// Lists every medicine in one reply. Paging and search values in param are not applied, so
        /// recordsFiltered equals recordsTotal and only draw is echoed. Each row holds gtin, name,
        /// shelf life and id.
        /// </summary>
        public ActionResult GetMedicineListAjax(TableParams param)
        {
            long recordsTotal = MedicineCount();
            long recordsFiltered = recordsTotal;


            IEnumerable<string[]> result;
            result = GetAllMedicine().Select(c => new string[] {
                                                c.gtin,
                                                c.name,
                                                c.product_shelf_life.ToString(),
                                                 c.id.ToString() ,
                                                               }).ToList();
            return Json(new { draw = param.draw, recordsTotal = recordsTotal, recordsFiltered = recordsFiltered, data = result }, JsonRequestBehavior.AllowGet);
        }

        #endregion Ajax

        /// <summary>
        /// Fills the two drop-down lists the form needs. The mapping ignores them and they are not
        /// rebuilt by model binding, so every action that returns a production view calls this
        /// first. Option values are the byte codes of the enum members written as strings.
        /// </summary>
        private void PopulateAlphabet(ProductionViewModel model)
        {
            List<SelectListItem> items = new List<SelectListItem>();
            items.Add(new SelectListItem { Value = ((byte)Alphabet.eType.DigitsLetters).ToString(), Text = Alphabet.Description((byte)Alphabet.eType.DigitsLetters) });
            items.Add(new SelectListItem { Value = ((byte)Alphabet.eType.LettersOnly).ToString(), Text = Alphabet.Description((byte)Alphabet.eType.LettersOnly) });
            items.Add(new SelectListItem { Value = ((byte)Alphabet.eType.DigitsOnly).ToString(), Text = Alphabet.Description((byte)Alphabet.eType.DigitsOnly) });
            model.AlphabetList = new SelectList(items, "Value", "Text");

            items = new List<SelectListItem>();
            items.Add(new SelectListItem { Value = ((byte)Letters.eType.UpperCase).ToString(), Text = Letters.Description((byte)Letters.eType.UpperCase) });
            items.Add(new SelectListItem { Value = ((byte)Letters.eType.LowerCase).ToString(), Text = Letters.Description((byte)Letters.eType.LowerCase) });
            model.LettersList = new SelectList(items, "Value", "Text");
        }

        [HttpGet]
        public ActionResult Create()
        {
            ActionResult res;
            if (CheckUser(out res))
            {
                CheckLicense();
                ViewBag.Action = "Create";
                ProductionViewModel model = new ProductionViewModel()
                {
                    order_type = (byte)OrderType.eType.External,
                    from_erp = false,
                    alphabet = (byte)Alphabet.eType.DigitsLetters,
                    letters = (byte)Letters.eType.UpperCase,
                    batch_serial_length = 6,
                    generate_order_name = true,
                    articleList = GetArticleList(),
                };
                PopulateAlphabet(model);
                res = View(model);
            }
            return res;
        }

        /// <summary>
        /// Создание нового задания        
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult Create(ProductionViewModel model)
        {
            // Rebuilds the lists before validation so that the view shown again after an error
            // still has its drop-downs.
            ActionResult res;
            if (CheckUser(out res))
            {
                CheckLicense();
                PopulateAlphabet(model);
                model.articleList = GetArticleList();
                if (ModelState.IsValid)
                {

                    try
                    {
                        ProductionDTO dto = mapper.Map<ProductionViewModel, ProductionDTO>(model);
                        // An id that already exists in storage means the form is saving a known
                        // order, so it is updated instead of created.
                        if (GetProductionByID(model.id) != null)
                        {
                            //Изменить задание
                            UpdateProduction(dto);
                            res = RedirectToAction("Index");
                        }
                        else
                        {
                            //Добавить задание
                            dto.create_date = DateTime.Now;
                            var user = CurrentUser;
                            dto.user_id = user.user_id;
                            // With a user-supplied name, the order is created only if the name is
                            // non-empty and no stored order already has it; otherwise a model
                            // error is added and nothing is saved.
                            if (!model.generate_order_name)
                            {
                                if (model.order_name != "")
                                {
                                    if (GetProductionByName(model.order_name).Any())
                                        ModelState.AddModelError("", string.Format("Заказ с именем '{0}' уже существует.", model.order_name));
                                    else
                                    {
                                        CreateProduction(dto);
                                        res = RedirectToAction("Index");
                                    }
                                }
                                else
                                    ModelState.AddModelError("", "Название заказа не может быть пустым");
                            }
                            else
                            {
                                // The generated name needs the new id, so the order is created
                                // first and then updated. For example, id 42 becomes "Order_42_"
                                // followed by create_date in yyyy-MM-dd_HH-mm-ss form.
                                dto.id = CreateProduction(dto);
                                dto.order_name = "Order_" + dto.id + "_" + dto.create_date.ToString("yyyy-MM-dd_HH-mm-ss");
                                UpdateProduction(dto);
                                res = RedirectToAction("Index");
                            }
                        }
                    }
                    catch (DbEntityValidationException ex)
                    {
                        // Entity validation errors are turned into one readable message for the
                        // form.
                        ModelState.AddModelError("", ValidationExceptionParser.Parse(ex));
                    }
                    catch (Exception ex)
                    {
                        ModelState.AddModelError("", ex.Message);
                    }
                }
                else
                    res = View(model);

            }
            return res;
        }

        /// <summary>
        /// Loads an order by id and shows it for editing, with articles taken from the order's own
        /// equipment. If the id is null or not found, res keeps whatever CheckUser set, which is
        /// given HttpNotFound() as its second argument.
        /// </summary>
        [HttpGet]
        public ActionResult Edit(int? id)
        {
            ActionResult res;
            if (CheckUser(out res, HttpNotFound()))
            {
                CheckLicense();
                ViewBag.Action = "Edit";
                if (id != null)
                {
                    try
                    {
                        ProductionDTO dto = GetProductionByID(id);
                        if (dto != null)
                        {
                            ProductionViewModel model = mapper.Map<ProductionDTO, ProductionViewModel>(dto);
                            PopulateAlphabet(model);
                            model.articleList = GetArticleList(dto.equipment_id);
                            res = View(model);
                        }
                    }
                    catch (DbEntityValidationException ex)
                    {
                        ModelState.AddModelError("", ValidationExceptionParser.Parse(ex));
                    }
                    catch (Exception ex)
                    {
                        ModelState.AddModelError("", ex.Message);
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Изменение активного задания
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult Edit(ProductionViewModel model)
        {
            // Saves an edited order. The mapped DTO always has its serial-number and batch-serial
            // formatting fields replaced with the global settings, so posted values for those
            // fields are discarded.
            ActionResult res;
            if (CheckUser(out res, View(model)))
            {
                CheckLicense();
                PopulateAlphabet(model);
                model.articleList = GetArticleList(model.equipment_id);
                if (ModelState.IsValid)
                {
                    try
                    {
                        ProductionDTO dto = mapper.Map<ProductionViewModel, ProductionDTO>(model);

                        dto.sn_prefix = settingsDto.sn_prefix;
                        dto.sn_postfix = settingsDto.sn_postfix;
                        dto.alphabet = settingsDto.alphabet;
                        dto.letters = settingsDto.letters;
                        dto.batch_serial_prefix = settingsDto.batch_serial_prefix;
                        dto.batch_serial_length = settingsDto.batch_serial_length;
                        var user = CurrentUser;
                        // The update runs only when a current user is known; the order is stamped
                        // with that user's id.
                        if (user != null)
                        {
                            dto.user_id = user.user_id;
                            UpdateProduction(dto);
                            res = RedirectToAction("Index");

                        }
                    }
                    catch (DbEntityValidationException ex)
                    {
                        ModelState.AddModelError("", ValidationExceptionParser.Parse(ex));
                    }
                    catch (Exception ex)
                    {
                        ModelState.AddModelError("", ex.Message);
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Выдает данные о задании по id задания
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpGet]
        public ActionResult GetItemAjax(int id)
        {
            // Returns one order as its view model in JSON. Mapping also applies the error
            // description, the article decoration and the date formatting.
            ProductionDTO dto = GetProductionByID(id);
            ProductionViewModel view = mapper.Map<ProductionDTO, ProductionViewModel>(dto);
            return Json(view, JsonRequestBehavior.AllowGet);
        }

        public ActionResult AddPackageAjax(int id, int package_type)
        {
            ActionResult res = null;
            // The reply is cast with as, so a null reply or one of another type falls into the
            // else branch. The JSON key is spelled "descrition" in both branches, and the client
            // reads it under that name.
            AddPackageResponse response = CmdClient.SendRequest(new AddPackageRequest() { ProductionId = id, PackageType = package_type }) as AddPackageResponse;
            if (response != null)
            {
                res = Json(
                new
                {
                    result = response.Result,
                    descrition = response.Description,
                }, JsonRequestBehavior.AllowGet);
            }
            else
            {
                res = Json(new
                {
                    result = false,
                    descrition = "Невозможно добавить упаковку",
                }, JsonRequestBehavior.AllowGet);
            }
            return res;
        }

        /// <summary>
        /// Сохраняет задание
        /// </summary>
        /// <param name="model"></param>
        /// <param name="dto"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        private bool Save(UserDTO u, ProductionViewModel model, out ProductionDTO dto, out string errorMessage)
        {
            errorMessage = "";
            dto = mapper.Map<ProductionViewModel, ProductionDTO>(model);
            if (string.IsNullOrEmpty(model.product_gtin))
            {
                errorMessage = "Не выбран продукт";
            }
            else if (model.sn_amount <= 0)
            {
                errorMessage = "Задайте количество";
            }
            else if (model.equipment_id == null || model.equipment_id <= 0)
            {
                errorMessage = "Не выбрано оборудование";
            }
            else if (string.IsNullOrEmpty(model.article))
            {
                errorMessage = "Не выбран артикул";
            }
            else
            {
                //дефолтные значения
                dto.sn_prefix = settingsDto.sn_prefix;
                dto.sn_postfix = settingsDto.sn_postfix;
                dto.alphabet = settingsDto.alphabet;
                dto.letters = settingsDto.letters;
                dto.batch_serial_prefix = settingsDto.batch_serial_prefix;
                dto.batch_serial_length = settingsDto.batch_serial_length;
                // ModelState is checked only after the field checks, so a missing product is
                // reported by name rather than as the general "incorrect parameters" message.
                if (ModelState.IsValid)
                {
                    var oldProduction = GetProductionByID(dto.id);
                    if (oldProduction != null)
                    {
                        var prod = GetProductionByName(model.order_name);
                        // Only the first order found with the name is compared. Renaming order 5
                        // to a name held by order 7 is refused, but saving order 5 under its own
                        // name passes.
                        if (prod.Any() && prod.First().id != model.id)
                        {
                            errorMessage = "Заказ с именем '" + model.order_name + "' уже существует";
                            return false;
                        }
                        // The stored creation date is kept, because the view model cannot carry it
                        // back (the reverse map ignores it).
                        dto.create_date = oldProduction.create_date;
                        UpdateProduction(dto);
                        return true;
                    }
                    else
                    {
                        // A new order needs u to be non-null; the only caller checks CurrentUser
                        // before calling.
                        dto.user_id = u.user_id;
                        dto.create_date = DateTime.Now;
                        if (!model.generate_order_name)
                        {
                            if (model.order_name != "")
                            {
                                if (GetProductionByName(model.order_name).Count > 0)
                                    errorMessage = "Заказ с именем '" + model.order_name + "' уже существует";
                                else
                                {
                                    dto.id = CreateProduction(dto);
                                    return true;
                                }
                            }
                            else
                            {
                                errorMessage = "Имя заказа не может быть пустым";
                            }
                        }
                        else
                        {
                            // Same create-then-rename sequence as in Create, so that the generated
                            // name can include the new id.
                            dto.id = CreateProduction(dto);
                            dto.order_name = "Order_" + dto.id + "_" + dto.create_date.ToString("yyyy-MM-dd_HH-mm-ss");
                            UpdateProduction(dto);
                            return true;
                        }
                    }
                }
                else
                    errorMessage = "Некорректные параметры задания";
            }
            return false;
        }
        /// <summary>
        /// Сохраняет задание и запускает
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult SaveAndStartAjax(ProductionViewModel model)
        {
            // The lists are rebuilt although the reply is JSON, which keeps the model in the same
            // shape as in the form actions.
            PopulateAlphabet(model);
            model.articleList = GetArticleList(model.equipment_id);
            ActionResult res = Json(new { result = false }, JsonRequestBehavior.AllowGet);
            var user = CurrentUser;
            if (user != null)
            {
                ProductionDTO dto;
                string errorMessage;
                if (Save(user, model, out dto, out errorMessage))
                {
                    // Re-reads the stored order so the row gets status, progress and batch serial
                    // as saved. The row is built before StartProduction is sent, so it shows the
                    // state before the start command.
                    dto = GetProductionByID(dto.id);
                    var data = new[] { ProductionStatus.Description(dto.status),
                                    dto.status.ToString(), ProductionStatus.Color(dto.status), dto.progress.ToString(), dto.batch_serial, dto.id.ToString()};
                    var response = StartProduction(dto.id);
                    if (response != null)
                    {
                        res = Json(
                            new
                            {
                                result = response.Result,
                                description = response.Description,
                                data = data
                            }, JsonRequestBehavior.AllowGet);
                    }
                    else
                    {
                        res = Json(new { result = false, description = "Ошибка запуска задания", data = data }, JsonRequestBehavior.AllowGet);
                    }
                }
                else
                    res = Json(new { result = false, description = errorMessage }, JsonRequestBehavior.AllowGet);
            }
            else
            {
                // With no current user, the reply is whatever the base class Exit returns, not a
                // JSON error.
                res = Exit();
            }
            return res;
        }

        /// <summary>
        /// Запускает задание
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ActionResult StartOnlyAjax(int id)
        {
            ActionResult res;
            // Sends the start command first and reads the order afterwards, so the returned row
            // reflects any status change the command made. A null reply gives only the failure
            // message, with no row.
            StartProductionResponse packingResponse = StartProduction(id);
            if (packingResponse != null)
            {
                var production = GetProductionByID(id);
                var data = new[] { ProductionStatus.Description(production.status), production.status.ToString(), ProductionStatus.Color(production.status), production.progress.ToString(), production.batch_serial, production.id.ToString() };
                res = Json(new { result = packingResponse.Result, description = packingResponse.Description, data = data }, JsonRequestBehavior.AllowGet);
            }
            else
                res = Json(new { result = false, description = "Ошибка оборудования" }, JsonRequestBehavior.AllowGet);
            return res;
        }

        /// <summary>
        /// Удаляет выбранное задание
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult Delete(int? id)
        {
            ActionResult res;
            // The empty JSON object is passed to CheckUser as its alternative result. The action
            // returns res as CheckUser leaves it, and errors are only added to ModelState.
            if (CheckUser(out res, Json(new { }, JsonRequestBehavior.AllowGet)))
            {
                CheckLicense();
                try
                {
                    // The production id is also used as the batch id. A batch with that id is
                    // removed before the production itself.
                    if (GetBatchByID(id) != null)
                        DelateBatch(id);
                    DeleteProduction(id);
                }
                catch (DbEntityValidationException ex)
                {
                    ModelState.AddModelError("", ValidationExceptionParser.Parse(ex));
                }
                catch (Exception ex)
                {
                    ModelState.AddModelError("", ex.Message);
                }
            }
            return res;
        }

        public ActionResult GetEquipmentListAjax(TableParams param)
        {
            // recordsTotal is counted before the MarkingCore-only filter, so in special builds the
            // total can be larger than the number of rows sent.
            IEnumerable<EquipmentDTO> equipment = GetAllEquipment();
            long recordsTotal = equipment.Count();
            if (ConditionalCompilation.IsSpecial)
                equipment = equipment?.Where(e => e.equipment_type == (int)EquipmentType.eType.MarkingCore);

            List<ProductionEquipmentViewModel> list = new List<ProductionEquipmentViewModel>();
            foreach (EquipmentDTO e in equipment)
            {
                // The line status is requested for every piece of equipment, disabled ones
                // included, before the status is decided.
                GetLineStatusResponse lineStatus = GetLineStatus(e.equipment_id);

                EquipmentStatus.eStatus equipmentStatus;
                // Precedence: an inactive unit is Disabled whatever the line says. A missing or
                // failed line reply gives Error. Otherwise the unit is Busy if an order name is
                // loaded and Idle if the loaded name is "".
                if (!e.active)
                {
                    equipmentStatus = EquipmentStatus.eStatus.Disabled;
                }
                else if (lineStatus == null || !lineStatus.Result)
                {
                    equipmentStatus = EquipmentStatus.eStatus.Error;
                }
                else
                {
                    if (lineStatus.LoadedOrderName != "")
                        equipmentStatus = EquipmentStatus.eStatus.Busy;
                    else
                        equipmentStatus = EquipmentStatus.eStatus.Idle;
                }

                list.Add(new ProductionEquipmentViewModel
                {
                    equipment_id = e.equipment_id,
                    equipment_name = e.equipment_name,
                    equipment_status = (int)equipmentStatus,
                    equipment_status_text = EquipmentStatus.Description(equipmentStatus),
                    equipment_status_color = EquipmentStatus.Color(equipmentStatus),
                    order_status = (lineStatus != null) ? Solrifen.Protocol.Logic.LineStatus.GetDescription(lineStatus.LoadedOrderStatus) : "",
                    order_name = (lineStatus != null) ? lineStatus.LoadedOrderName : "",
                });
            }

            // Each row holds name, status text, numeric status, color and equipment id, in the
            // order the page script reads them.
            IEnumerable<string[]> str = list.Select(c => new string[] {
                                                c.equipment_name,
                                                c.equipment_status_text,
                                                c.equipment_status.ToString(),
                                                c.equipment_status_color,
                                                c.equipment_id.ToString(),
                                                               });
            return Json(new { draw = param.draw, recordsTotal = recordsTotal, recordsFiltered = recordsTotal, data = str }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns the equipment's article names, each wrapped as "[Name]", the same form
        /// GetArticleList uses for the form's drop-down. A null reply yields a null result, which
        /// MVC sends as an empty response.
        /// </summary>
        public ActionResult GetArticleListAjax(int equipment_id)
        {
            ActionResult res = null;
            GetArticleListResponse response = BasicController.GetArticleList(equipment_id);
            if (response != null)
            {
                var articles = response.Articles.Select(x => $"[{x.Name}]").ToList();
                res = Json(articles, JsonRequestBehavior.AllowGet);
            }
            return res;
        }

        public ActionResult GetArticleDetailsAjax(int equipment_id, string article)
        {
            ActionResult res = null;
            // Trim removes every leading and trailing '[' or ']', so "[Label A]" becomes "Label A"
            // before the line is asked for its fields.
            article = article.Trim(new char[] { '[', ']' });
            GetArticleFieldsResponse response = GetArticleFields(equipment_id, article);
            if (response != null)
            {
                // The reply is serialized with Newtonsoft first, with dates as "yyyy-MM-dd
                // HH:mm:ss". That string is then passed to Json, so the client receives a JSON
                // string that it must parse a second time.
                string json = JsonConvert.SerializeObject(response, Newtonsoft.Json.Formatting.None, new IsoDateTimeConverter() { DateTimeFormat = "yyyy-MM-dd HH:mm:ss" });
                res = Json(json, JsonRequestBehavior.AllowGet);
            }
            return res;
        }

        public ActionResult GetAggregationDetailsAjax(int equipment_id, string article)
        {
            ActionResult res = null;
            article = article.Trim(new char[] { '[', ']' });
            // Same bracket stripping and double serialization as GetArticleDetailsAjax, here for
            // the aggregation level list.
            GetAggregationLevelListResponse response = GetAggregationLevelList(equipment_id, article);
            if (response != null)
            {
                string json = JsonConvert.SerializeObject(response, Newtonsoft.Json.Formatting.None, new IsoDateTimeConverter() { DateTimeFormat = "yyyy-MM-dd HH:mm:ss" });
                res = Json(json, JsonRequestBehavior.AllowGet);
            }
            return res;
        }

        /// <summary>
        /// Read-only display of an order. The View(model) call inside binds to the base
        /// Controller.View(object) overload, not to this action, because a ProductionViewModel is
        /// not an int?.
        /// </summary>
        [HttpGet]
        public ActionResult View(int? id)
        {
            ActionResult res;
            if (CheckUser(out res, HttpNotFound()))
            {
                CheckLicense();
                if (id != null)
                {
                    try
                    {
                        ProductionDTO dto = GetProductionByID(id);
                        if (dto != null)
                        {
                            ProductionViewModel model = mapper.Map<ProductionDTO, ProductionViewModel>(dto);
                            // Internal orders have the company itself as customer, so name,
                            // address and INN come from the settings rather than from the order.
                            if (dto.order_type == (byte)OrderType.eType.Internal)
                            {
                                model.customer_address = settingsDto.company_address;
                                model.customer_name = settingsDto.company_name;
                                model.customer_inn = settingsDto.company_inn;
                            }
                            model.product_tnved = settingsDto.tnved;
                            model.articleList = GetArticleList(model.equipment_id);
                            PopulateAlphabet(model);
                            res = View(model);
                        }
                    }
                    catch (DbEntityValidationException ex)
                    {
                        ModelState.AddModelError("", ValidationExceptionParser.Parse(ex));
                    }
                    catch (Exception ex)
                    {
                        ModelState.AddModelError("", ex.Message);
                    }
                }
            }
            return res;
        }
        /// <summary>
        /// Обработка формы "Заказы"
        /// </summary>
        /// <param name="param">параметры вызова GridView: сортировка, фильтрация, объем вывода, смещение</param>
        /// <param name="batch_serial"></param>
        /// <param name="order_name"></param>
        /// <param name="status"></param>
        /// <param name="filter_date"></param>
        /// <param name="product_gtin"></param>
        /// <returns>Ответ формы "Заказы"</returns>
        public ActionResult GetListAjax(TableParams param, string batch_serial, string order_name, int? status, string filter_date, string product_gtin, string product_name)
        {
            // recordsTotal counts all orders, while recordsFiltered comes back from GetProduction
            // for the same filter. DataTables can then show both counts, with param.start and
            // param.length selecting the page.
            long recordsTotal = ProductionCount();
            long recordsFiltered;

            ProductionFilterDTO filter = new ProductionFilterDTO
            {
                batch_serial = batch_serial,
                order_name = order_name,
                date = filter_date,
                product_gtin = product_gtin,
                product_name = product_name,
            };
            // A null status means no status filter; any other value is narrowed to a byte.
            if (status != null)
                filter.status = (byte)status.Value;

            var column = param.order.FirstOrDefault();
            if (column != null)
            {
                // The column index is matched against eColumns, so it has to agree with the cell
                // order of the rows built below. An unmatched index sets no sort flag, but its
                // direction is still passed on.
                switch (column.column)
                {
                    case (int)eColumns.Id:
                        filter.sort_by_id = true;
                        break;
                    case (int)eColumns.Date:
                        filter.sort_by_date = true;
                        break;
                    case (int)eColumns.Batch:
                        filter.sort_by_batch = true;
                        break;
                    case (int)eColumns.GTIN:
                        filter.sort_by_product_gtin = true;
                        break;
                    case (int)eColumns.Product:
                        filter.sort_by_product_name = true;
                        break;
                    case (int)eColumns.Status:
                        filter.sort_by_status = true;
                        break;
                    case (int)eColumns.Amount:
                        filter.sort_by_sn_amount = true;
                        break;
                    case (int)eColumns.Equipment:
                        filter.sort_by_equipment = true;
                        break;
                }
                filter.direction = column.dir;
            }
            IEnumerable<ProductionDTO> production = GetProduction(filter, out recordsFiltered, param.start, param.length);
            // Cell order: id, date (dd.MM.yyyy HH:mm:ss), product name, GTIN, amount, equipment
            // name, equipment id, batch serial, status text, numeric status, list color, progress.
            IEnumerable<string[]> str = production.Select(c => new string[] {
                                                c.id.ToString(),
                                                c.create_date.ToString("dd.MM.yyyy HH:mm:ss"),
                                                c.product_name,
                                                c.product_gtin,
                                                c.sn_amount.ToString(),
                                                c.equipment_name,
                                                c.equipment_id.ToString(),
                                                c.batch_serial,
                                                ProductionStatus.Description(c.status),
                                                c.status.ToString(),
                                                ProductionStatus.ListColor(c.status),
                                                c.progress.ToString() }
                                           );
            return Json(new { draw = param.draw, recordsTotal = recordsTotal, recordsFiltered = recordsFiltered, data = str }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Builds article options for one piece of equipment, each with text and value both set to
        /// "[Name]". It returns an empty list when no id is given or the line does not reply.
        /// </summary>
        private List<SelectListItem> GetArticleList(int? id = null)
        {
            List<SelectListItem> items = new List<SelectListItem>();
            if (id != null)
            {
                var response = BasicController.GetArticleList(id.Value);
                if (response != null)
                {
                    items.AddRange(response.Articles.Select(x => new SelectListItem { Text = $"[{x.Name}]", Value = $"[{x.Name}]" }).ToList());
                }
            }
            return items;
        }

        /// <summary>
        /// Остановка заказа.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult StopProductionAjax(int id)
        {
            // Stays false if the stop reply is null or the order can no longer be read. This Json
            // call does not pass AllowGet, so MVC serves it only to non-GET requests.
            ActionResult res = Json(new
            {
                result = false,
            });
            var isDone = StopProduction(id);
            if (isDone != null)
            {
                // The order is read after the command so the reply shows its status, text and
                // color as they stand after the stop.
                var model = GetProductionByID(id);
                if (model != null)
                {
                    res = Json(
                    new
                    {
                        result = isDone.Result,
                        description = isDone.Description,
                        status = model.status,
                        statusText = ProductionStatus.Description(model.status),
                        color = ProductionStatus.Color(model.status),
                    });
                }
            }
            return res;
        }

        /// <summary>
        /// Возобновление заказа после остановки.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ActionResult RestartProductionAjax(int id)
        {
            ActionResult res = Json(new
            {
                result = false,
            });
            // Sends the start request straight through CmdClient instead of the StartProduction
            // wrapper, then reports the order's status read afterwards.
            StartProductionResponse response = CmdClient.SendRequest(new StartProductionRequest() { ProductionId = id }) as StartProductionResponse;
            if (response != null)
            {
                var model = GetProductionByID(id);
                if (model != null)
                {
                    res = Json(
                    new
                    {
                        result = response.Result,
                        description = response.Description,
                        status = model.status,
                        statusText = ProductionStatus.Description(model.status),
                        color = ProductionStatus.Color(model.status)
                    });
                }
            }
            return res;
        }

        /// <summary>
        /// Прерывает заказ на время для возможности работы выведенного брака без остановки заказа.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult InterruptProductionAjax(int id)
        {
            ActionResult res = Json(new
            {
                result = false,
            });
            // The default false result stands unless the interrupt reply arrives and the order can
            // still be read.
            InterruptProductionResponse response = CmdClient.SendRequest(new InterruptProductionRequest() { ProductionId = id }) as InterruptProductionResponse;
            if (response != null)
            {
                ProductionDTO model = GetProductionByID(id);
                if (model != null)
                {
                    res = Json(
                    new
                    {
                        result = response.Result,
                        description = response.Description,
                        status = model.status,
                        statusText = ProductionStatus.Description(model.status),
                        color = ProductionStatus.Color(model.status)
                    });
                }
            }
            return res;
        }

        /// <summary>
        /// Продолжает прерванный заказ.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult ContinueProductionAjax(int id)
        {
            ActionResult res = Json(new
            {
                result = false,
            });
            // Same reply shape as the stop, restart and interrupt actions: result, description,
            // status, status text and color.
            ContinueProductionResponse response = CmdClient.SendRequest(new ContinueProductionRequest() { ProductionId = id }) as ContinueProductionResponse;
            if (response != null)
            {
                var model = GetProductionByID(id);
                if (model != null)
                {
                    res = Json(
                    new
                    {
                        result = response.Result,
                        description = response.Description,
                        status = model.status,
                        statusText = ProductionStatus.Description(model.status),
                        color = ProductionStatus.Color(model.status)
                    });
                }
            }
            return res;
        }

        public ActionResult SaveToCsvAjax(int batch_id)
        {
            // Collects statistics for one batch into CSV bytes and writes them to a temp file
            // named from the current time. The full server path is returned, which is the form
            // Download accepts.
            BatchDTO batch = GetBatchByID(batch_id);
            byte[] csv = StatisticCollector.StatisticCollector.Instance.CollectToCsv(batch);
            string path = Path.Combine(TempFolderPath, $"Statistic_{DateTime.Now:dd-MM-yyyy_hh-mm-ss}.csv");
            System.IO.File.WriteAllBytes(path, csv);
            return Json(new { path });
        }


        public ActionResult SaveToXlsxAjax(int batch_id)
        {
            // Same flow as SaveToCsvAjax, but the bytes come from CollectToXlsx and the file is
            // given an .xlsx name.
            BatchDTO batch = GetBatchByID(batch_id);
            byte[] csv = StatisticCollector.StatisticCollector.Instance.CollectToXlsx(batch);
            string path = Path.Combine(TempFolderPath, $"Statistic_{DateTime.Now:dd-MM-yyyy_hh-mm-ss}.xlsx");
            System.IO.File.WriteAllBytes(path, csv);
            return Json(new { path });
        }

        [HttpGet]
        [DeleteFile]
        public FileResult Download(string path)
        {
            // Both paths are made absolute and the base gets a trailing separator, so "…\Temp2\x"
            // cannot pass as being inside "…\Temp".
            string baseFolder = Path.GetFullPath(TempFolderPath);
            if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseFolder += Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            // A path outside the temp folder, or the folder itself, gives 404. For example,
            // "…\Content\Temp\..\Web.config" normalizes to "…\Content\Web.config" and is refused,
            // while "…\Content\Temp\Statistic_x.csv" is served as "Statistic_x.csv".
            if (!fullPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase) || fullPath.Length == baseFolder.Length)
                throw new System.Web.HttpException(404, "Not found");
            string file = fullPath.Substring(baseFolder.Length);
            return File(fullPath, "application/octet-stream", file);
        }

        /// <summary>
        /// Runs after the file result has been written. It flushes the response so the content
        /// reaches the client, then deletes the file named by the FilePathResult, so each exported
        /// file can be downloaded once.
        /// </summary>
        public class DeleteFileAttribute : ActionFilterAttribute
        {
            public override void OnResultExecuted(ResultExecutedContext filterContext)
            {
                filterContext.HttpContext.Response.Flush();
                System.IO.File.Delete((filterContext.Result as FilePathResult).FileName);
            }
        }

    }
}
