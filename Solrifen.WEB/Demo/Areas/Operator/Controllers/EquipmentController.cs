/*
 * Operator pages for production equipment: a detail view, a legacy-format table of all equipment,
 * and JSON lookups of article fields and aggregation levels for one line. The view and the table
 * both map an equipment record, then set the status text and colour from the item's active flag
 * and a live line-status query, with an inactive item never queried. The article endpoints clean
 * the article name the client sends and serialize the line's reply with fixed date formatting.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Web.Mvc;
using AutoMapper;
using Solrifen.WEB.Demo.Services;
using Solrifen.WEB.Demo.Models;
using Solrifen.WEB.Demo.Util;
using Solrifen.BLL.Logic;
using Solrifen.BLL.DTO;
using Solrifen.Protocol.Logic;
using BarcodeLib;

namespace Solrifen.WEB.Demo.Areas.Operator.Controllers
{
    [Authorize(Roles =  "Оператор")]
    public class EquipmentController : BasicController
    {
        /// <summary>
        /// Each controller instance builds its own mapper in the constructor.
        /// </summary>
        private IMapper mapper;

        public EquipmentController() : base()
        {
            var config = new MapperConfiguration(cfg =>
            {
                // The status, order and article members are left out of the mapping because View
                // fills them from the live line status.
                cfg.CreateMap<EquipmentDTO, EquipmentViewModel>()
                    .Ignore(r => r.status_text)
                    .Ignore(r => r.status_color)
                    .Ignore(r => r.current_order)
                    .Ignore(r => r.Articles)
                    .Ignore(r => r.current_order_status);
            });
            // This throws when the controller is constructed if a view-model member has neither a
            // matching DTO member nor an ignore, so a new EquipmentViewModel property must be
            // mapped or ignored here.
            config.AssertConfigurationIsValid();
            mapper = config.CreateMapper();

        }

        public ActionResult Index()
        {
            ActionResult result = null;
            if (base.CheckUser(out result))
            {
                CheckLicense();
            }
            return result;
        }

        [HttpGet]
        public ActionResult View(int? id)
        {
            // CheckUser must assign its out parameter, so this initial value is replaced; the
            // result becomes the view only when the item is found.
            ActionResult result = HttpNotFound();

            if (base.CheckUser(out result))
            {
                CheckLicense();
                if (id != null)
                {
                    try
                    {

                        var item = GetEquipmentByID((int)id);
                        if (item != null)
                        {
                            // View(model) further down calls the base Controller.View(object),
                            // because an EquipmentViewModel cannot convert to this action's int?
                            // parameter.
                            var model = mapper.Map<EquipmentDTO, EquipmentViewModel>(item);
                            if (item.active)
                            {

                                var response = GetLineStatus((int)id);

                                if (response != null)
                                {
                                    // A null reply and a failed reply both show Error; articles
                                    // are loaded only when the line answered successfully.
                                    if (response.Result)
                                    {
                                        // A non-empty loaded order name means Busy, and its name
                                        // and status are shown; otherwise the line is Idle.
                                        if (!String.IsNullOrEmpty(response.LoadedOrderName))
                                        {
                                            model.status_text = EquipmentStatus.Description(EquipmentStatus.eStatus.Busy);
                                            model.status_color = EquipmentStatus.Color(EquipmentStatus.eStatus.Busy);
                                            model.current_order = response.LoadedOrderName;
                                            model.current_order_status = LineStatus.GetDescription(response.LoadedOrderStatus);
                                        }
                                        else
                                        {
                                            model.status_text = EquipmentStatus.Description(EquipmentStatus.eStatus.Idle);
                                            model.status_color = EquipmentStatus.Color(EquipmentStatus.eStatus.Idle);
                                        }
                                        model.Articles = GetArticles((int)id);
                                    }
                                    else
                                    {
                                        model.status_text = EquipmentStatus.Description(EquipmentStatus.eStatus.Error);
                                        model.status_color = EquipmentStatus.Color(EquipmentStatus.eStatus.Error);
                                    }
                                }
                                else
                                {
                                    model.status_text = EquipmentStatus.Description(EquipmentStatus.eStatus.Error);
                                    model.status_color = EquipmentStatus.Color(EquipmentStatus.eStatus.Error);
                                }
                            }
                            else
                            {
                                model.status_text = EquipmentStatus.Description(EquipmentStatus.eStatus.Inactive);
                                model.status_color = EquipmentStatus.Color(EquipmentStatus.eStatus.Inactive);
                            }

                            result = View(model);
                        }
                    }
                    catch (System.Data.Entity.Validation.DbEntityValidationException ex)
                    {
                        ModelState.AddModelError("", ValidationExceptionParser.Parse(ex));
                    }
                    catch (Exception ex)
                    {
                        ModelState.AddModelError("", ex.Message);
                    }
                }
            }
            return result;
        }

        public List<string> GetArticles(int equipment_id)
        {
            List<string> list = new List<string>();
            var response = GetArticleList(equipment_id);
            if (response != null)
            {
                // Names are passed through ArticleHelper.Decorate, and GetArticleDetailsAjax and
                // GetAggregationDetailsAjax pass the name they receive through
                // ArticleHelper.Clean. When there is no reply, the list is empty.
                list = (from x in response.Articles select Solrifen.WEB.Util.ArticleHelper.Decorate(x.Name)).ToList();
            }
            return list;
        }

        [HttpGet]
        public ActionResult GetArticleDetailsAjax(int equipment_id, string article)
        {
            ActionResult result = null;
            try
            {
                article = Solrifen.WEB.Util.ArticleHelper.Clean(article);
                var response = GetArticleFields(equipment_id, article);
                if (response != null)
                {
                    // The reply is first serialized to text with dates as "yyyy-MM-dd HH:mm:ss",
                    // and Json then encodes that text again, so the client receives a JSON string
                    // that it must parse a second time.
                    var serialized = Newtonsoft.Json.JsonConvert.SerializeObject(response, Newtonsoft.Json.Formatting.None, new Newtonsoft.Json.Converters.IsoDateTimeConverter() { DateTimeFormat = "yyyy-MM-dd HH:mm:ss" });
                    result = Json(serialized, JsonRequestBehavior.AllowGet);
                }
            }
            catch (System.Exception ex)
            {
                Console.WriteLine("Exception! Message = {0}, stack = {1}", ex.Message, ex.StackTrace);
            }
            // A null result, from a null reply or a caught exception, gives the client an empty
            // response.
            return result;
        }

        [HttpGet]
        public ActionResult GetAggregationDetailsAjax(int equipment_id, string article)
        {
            ActionResult result = null;
            try
            {
                article = Solrifen.WEB.Util.ArticleHelper.Clean(article);
                // This matches GetArticleDetailsAjax but asks for the article's aggregation
                // levels.
                var response = GetAggregationLevelList(equipment_id, article);

                if (response != null)
                {
                    var serialized = Newtonsoft.Json.JsonConvert.SerializeObject(response, Newtonsoft.Json.Formatting.None, new Newtonsoft.Json.Converters.IsoDateTimeConverter() { DateTimeFormat = "yyyy-MM-dd HH:mm:ss" });
                    result = Json(serialized, JsonRequestBehavior.AllowGet);
                }
            }
            catch (System.Exception ex)
            {
                Console.WriteLine("Exception! Message = {0}, stack = {1}", ex.Message, ex.StackTrace);
            }
            return result;
        }

        /// <summary>
        /// Производственное оборудование для общего списка оборудования
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public ActionResult GetListAjax(jQueryDataTableParamModel param)
        {
            var equipmentList = GetAllEquipment();
            if (ConditionalCompilation.IsSpecial)
                equipmentList = equipmentList?.Where(e => e.equipment_type == 2).ToList();

            // Both counts are the full list size because no paging or search is applied; the
            // legacy sEcho, iTotalRecords and aaData names go with jQueryDataTableParamModel.
            long count = equipmentList.Count();
            long totalCount = equipmentList.Count();

            List<OperatorEquipmentViewModel> resultEquipmentList = new List<OperatorEquipmentViewModel>();

            foreach (var item in equipmentList)
            {
                OperatorEquipmentViewModel tableData = new OperatorEquipmentViewModel();
                tableData.equipment_id = item.equipment_id;
                tableData.name = item.equipment_name;
                tableData.type_text = EquipmentType.Description(item.equipment_type);
                // The status rules match View: inactive first, then null or failed reply as Error,
                // then a loaded order as Busy, else Idle. Articles are not fetched here.
                if (item.active)
                {
                    var response = GetLineStatus((int)item.equipment_id);
                    if (response != null)
                    {
                        if (response.Result && !String.IsNullOrEmpty(response.LoadedOrderName))
                        {
                            tableData.status_text = EquipmentStatus.Description(EquipmentStatus.eStatus.Busy);
                            tableData.status_color = EquipmentStatus.Color(EquipmentStatus.eStatus.Busy);
                            tableData.current_order = response.LoadedOrderName;
                            tableData.current_order_status = LineStatus.GetDescription(response.LoadedOrderStatus);
                        }
                        else if (response.Result)
                        {
                            tableData.status_text = EquipmentStatus.Description(EquipmentStatus.eStatus.Idle);
                            tableData.status_color = EquipmentStatus.Color(EquipmentStatus.eStatus.Idle);
                        }
                        else
                        {
                            tableData.status_text = EquipmentStatus.Description(EquipmentStatus.eStatus.Error);
                            tableData.status_color = EquipmentStatus.Color(EquipmentStatus.eStatus.Error);
                        }
                    }
                    else
                    {

                        tableData.status_text = EquipmentStatus.Description(EquipmentStatus.eStatus.Error);
                        tableData.status_color = EquipmentStatus.Color(EquipmentStatus.eStatus.Error);
                    }
                }
                else
                {
                    tableData.status_text = EquipmentStatus.Description(EquipmentStatus.eStatus.Inactive);
                    tableData.status_color = EquipmentStatus.Color(EquipmentStatus.eStatus.Inactive);
                }

                resultEquipmentList.Add(tableData);
            }

            // The order and order-status columns stay null unless the line is Busy; the id comes
            // last for the client's links.
            var rEquipment = from c in resultEquipmentList
                             select new string[] { 
                                    c.name,
                                    c.type_text,
                                    c.status_text,
                                    c.status_color,
                                    c.current_order,
                                    c.current_order_status,
                                    c.equipment_id.ToString()
                                };
            return Json(new
            {
                sEcho = param.sEcho,
                iTotalRecords = count,
                iTotalDisplayRecords = totalCount,
                aaData = rEquipment
            }, JsonRequestBehavior.AllowGet);
        }
    }
}
