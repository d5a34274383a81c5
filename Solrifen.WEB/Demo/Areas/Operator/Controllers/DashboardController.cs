/*
 * Serves the operator dashboard, returning JSON rows and chart series that the page's tables and
 * charts request. Every table action gets its data from the inherited helpers, turns each item
 * into a string array in a fixed column order, and echoes the client's draw counter. Equipment
 * rows get a status from the item's active flag and a live line-status query, checked in the order
 * inactive, error, busy, idle. The statistics action first builds one label per time bucket and
 * then fills a count for each label, so labels and data always have the same length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using AutoMapper;

// SOLRIFEN sources
using Solrifen.BLL.DTO;
using Solrifen.BLL.Logic;
using Solrifen.Protocol.Logic;
using Solrifen.WEB.Demo.Models;
using Solrifen.WEB.Demo.Util;

namespace Solrifen.WEB.Demo.Areas.Operator.Controllers
{
    [Authorize(Roles = "Оператор")]
    public class DashboardController : Services.BasicController
    {
        public DashboardController() { }

        /// <summary>
        /// The result is whatever CheckUser assigned through its out parameter; CheckLicense runs
        /// only when CheckUser returns true.
        /// </summary>
        public ActionResult Index()
        {
            ActionResult result = null;
            if (base.CheckUser(out result))
            {
                CheckLicense();
            }
            return result;   
        }

        /// <summary>
        /// Get event list for event table
        /// </summary>
        /// <param name="param">DataTables parameters</param>
        /// <returns></returns>
        public ActionResult GetEventListAjax(TableParams param)
        {
            long iTotalRecords;
            // The table parameters are not used for paging: this always asks for the first 10
            // events, newest first.
            var data = GetEventList(new EventFilterDTO() { sort_by_date = true, direction = "desc" }, out iTotalRecords, 0, 10);
            // The reported totals are capped at the page size so the table shows one page; for
            // example, 57 stored events are reported as 10.
            if (iTotalRecords > 10) iTotalRecords = 10;
            // The column order must match the client table: date, event-type colour (not its
            // name), source type, source id and description.
            var data2 = data.Select(c => new string[] { 
                c.date.ToString("dd.MM.yyyy HH:mm:ss"),
                EventType.Color((int)c.event_type),
                c.source_type.ToString(),
                c.source_id.ToString(),
                c.description 
            });
            return Json(new
            {
                draw = param.draw,
                recordsTotal = iTotalRecords,
                recordsFiltered = iTotalRecords,
                data = data2
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Production equipment list for equipment table
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public ActionResult GetEquipmentListAjax(TableParams param)
        {
            long iTotalRecords = 0;
            var equipmentList = GetAllEquipment();
            if (ConditionalCompilation.IsSpecial)
                equipmentList = equipmentList?.Where(e => e.equipment_type == 2).ToList();       
            var productionEquipmentList = new List<ProductionEquipmentViewModel>();
            foreach (var item in equipmentList)
            {
                // One line-status query is made for each equipment item, so the response time
                // grows with the number of items.
                var response = GetLineStatus(item.equipment_id);
                EquipmentStatus.eStatus status;
                // Inactive is checked first, so a disabled line is shown as Inactive even if its
                // line status would report an order.
                if (!item.active)
                    status = EquipmentStatus.eStatus.Inactive;
                else if (response == null || !response.Result)
                    status = EquipmentStatus.eStatus.Error;
                else if (response.LoadedOrderName != "") // !! indicating if order loaded
                    status = EquipmentStatus.eStatus.Busy;
                else
                    status = EquipmentStatus.eStatus.Idle;
                productionEquipmentList.Add(new ProductionEquipmentViewModel
                    {
                        equipment_id = item.equipment_id,
                        equipment_name = item.equipment_name,
                        equipment_status = (int)status,
                        equipment_status_text = EquipmentStatus.Description(status),
                        equipment_status_color = EquipmentStatus.Color(status),
                        order_status = (response != null ? LineStatus.GetDescription(response.LoadedOrderStatus) : ""),
                        order_name = (response != null ? response.LoadedOrderName : "")
                    });
            }
            // Only name, status text, status colour and id are sent; the order fields filled in
            // above do not appear in the rows.
            var data2 = productionEquipmentList.Select(c => new string[] { 
                c.equipment_name,
                c.equipment_status_text,
                c.equipment_status_color,
                c.equipment_id.ToString()
            });
            return Json(new
            {
                draw = param.draw,
                recordsTotal = iTotalRecords,
                recordsFiltered = iTotalRecords,
                data = data2
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Get chart data for chart statistics
        /// </summary>
        /// <param name="period">period: hours, day, week, month, year</param>
        /// <returns></returns>
        [HttpGet]
        public ActionResult GetStatisticsAjax(int period)
        {
            StatisticsFilterDTO filter = new StatisticsFilterDTO();
            // The filter asks for the four statistics statuses: work, error, stop and not-work.
            filter.statusList = new List<int> { (int)StatisticsItem.eStatus.Work,
                (int)StatisticsItem.eStatus.Error, (int)StatisticsItem.eStatus.Stop,
                (int)StatisticsItem.eStatus.NotWork };
            filter.maxDate = DateTime.Now;

            List<string> labels = new List<string>();
            var data = new List<int>();

            // Each period ends at the current time and counts back N minus 1 units, giving N
            // buckets; for period 0 at 14:30 the range starts at 15:30 the day before and the
            // labels run "15" through "14".
            if (period == 0)
            {
                filter.minDate = filter.maxDate.Value.AddHours(-(24 - 1));
                filter.groupByHour = true;

                for (int i = 0; i < 24; i++)
                {
                    labels.Add(((DateTime)filter.minDate).AddHours(i).ToString("HH"));
                }
            }
            else if (period == 1)
            {
                filter.minDate = filter.maxDate.Value.AddDays(-(7 - 1));
                filter.groupByDay = true;

                for (int i = 0; i < 7; i++)
                {
                    labels.Add(((DateTime)filter.minDate).AddDays(i).ToString("ddd"));
                }
            }
            else if (period == 2)
            {
                filter.minDate = filter.maxDate.Value.AddDays(-(30 - 1));
                filter.groupByDay = true;

                for (int i = 0; i < 30; i++)
                {
                    labels.Add(((DateTime)filter.minDate).AddDays(i).ToString("dd-MMM"));
                }
            }
            else if (period == 3)
            {
                filter.minDate = filter.maxDate.Value.AddMonths(-(12 - 1));
                filter.groupByMonth = true;

                for (int i = 0; i < 12; i++)
                {
                    labels.Add(((DateTime)filter.minDate).AddMonths(i).ToString("MMM-yy"));
                }
            }

            var statistics = new List<StatisticsItemDTO>();

            // Each bucket takes the count of the first statistics item whose date, formatted like
            // the labels, equals that label, or 0 if none matches; Insert at index i appends,
            // because the buckets are filled in order.
            if (period == 0)
            {
                for (int i = 0; i < 24; i++)
                {
                    // Matching is by formatted text, so an item dated 14:05 on another day would
                    // also match label "14".
                    var dataItem = statistics.FirstOrDefault(x => x.date.ToString("HH") == labels[i]);
                    if (dataItem != null) data.Insert(i, dataItem.count); else data.Insert(i, 0);
                }
            }
            else if (period == 1)
            {
                for (int i = 0; i < 7; i++)
                {
                    var dataItem = statistics.FirstOrDefault(x => x.date.ToString("ddd") == labels[i]);
                    if (dataItem != null) data.Insert(i, dataItem.count); else data.Insert(i, 0);
                }
            }
            else if (period == 2)
            {
                for (int i = 0; i < 30; i++)
                {
                    var dataItem = statistics.FirstOrDefault(x => x.date.ToString("dd-MMM") == labels[i]);
                    if (dataItem != null) data.Insert(i, dataItem.count); else data.Insert(i, 0);
                }
            }
            else if (period == 3)
            {
                for (int i = 0; i < 12; i++)
                {
                    var dataItem = statistics.FirstOrDefault(x => x.date.ToString("MMM-yy") == labels[i]);
                    if (dataItem != null) data.Insert(i, dataItem.count); else data.Insert(i, 0);
                }
            }

            int work = 0;
            int warning = 0;
            int error = 0;
            int notWork = 0;

            return Json(new
            {
                labels = labels,
                data = data,
                iResult = work,
                iStopped = warning,
                iError = error,
                iNotWork = notWork
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Get production tasks list for production tasks table
        /// </summary>
        /// <param name="param">DataTables parameters</param>
        /// <returns></returns>
        public ActionResult GetActiveTasksListAjax(TableParams param)
        {
            var statusList = new List<int>();
            // Every production status except NotValidate is requested.
            foreach (ProductionStatus.eStatus pStatus in Enum.GetValues(typeof(ProductionStatus.eStatus))) 
            {
                if(pStatus!= ProductionStatus.eStatus.NotValidate)
                {
                    statusList.Add((int) pStatus);
                }
            }
            IEnumerable<ProductionDTO> dataItems = new List<ProductionDTO>();
            // Any failure from GetProduction is swallowed, and the empty list is returned as a
            // table with zero rows.
            try { 
                dataItems = GetProduction(new ProductionFilterDTO { status_list = statusList, sort_by_id = true, direction = "desc" });
            }
            catch(Exception)
            {

            }
            // Each row is "№ " plus the id, then the status description, list colour and raw id
            // for the client's links.
            var data = dataItems.Select(c => new string[] { 
                "№ " + c.id.ToString(),
                ProductionStatus.Description(c.status),
                ProductionStatus.ListColor(c.status),
                c.id.ToString()
            });
            return Json(new
            {
                draw = param.draw,
                recordsTotal = dataItems.Count(),
                recordsFiltered = dataItems.Count(),
                data = data
            }, JsonRequestBehavior.AllowGet);
        }

        private enum eEventColumns { Date, EventType, Description };
    }
}
