/*
 * Serves the operator's list page, card page and AJAX endpoints for wrappers, a package level
 * whose children are SN records of packet type and whose own parent is a case that may in turn sit
 * in a pallet. Lookups go through base-class methods such as GetWrapperByID, GetSnsByFilter and
 * GetCaseByID, and results are mapped by the AutoMapper instance built in the constructor into
 * view models or anonymous JSON objects carrying success and description fields. Aggregation edits
 * go through AddChild and RemoveChild, which keep the wrapper's child_amount and status in step
 * with its children. Detaching a wrapper from its case goes through CascadeUpdate, which lowers
 * the case's counter and, when the case empties, the pallet's. The table endpoint turns DataTables
 * paging and ordering parameters into a WrapperFilterDTO through PrepareFilter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using AutoMapper;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Logic;
using Solrifen.WEB.Demo.Models;
using Solrifen.WEB.Demo.Services;
using Solrifen.WEB.Demo.Util;
using Solrifen.WEB.Util;

namespace Solrifen.WEB.Demo.Areas.Operator.Controllers
{
	/// <summary>
	/// Every action requires an authenticated user in the role named here; some actions also call
	/// CheckUser with their own fallback result.
	/// </summary>
	[Authorize(Roles = "Оператор")]
	public class WrapperController : BasicController
	{
		/// <summary>
		/// Built once per controller instance in the constructor and used by every mapping in the
		/// class; it knows only the three maps configured there.
		/// </summary>
		private IMapper mapper;

		public WrapperController()
		{
			var config = new MapperConfiguration(cfg =>
				{
					// The map is declared from view model to DTO, and ReverseMap adds the
					// DTO-to-view-model direction that this controller calls; the Ignore calls
					// after ReverseMap configure that reverse direction, and View fills
					// company_code, level and image afterwards while LoadLinkedTables fills
					// linkedTables.
					cfg.CreateMap<WrapperViewModel, WrapperDTO>().ReverseMap()
						.Ignore(r => r.linkedTables)
						.Ignore(record => record.company_code)
						.Ignore(record => record.level)
						.Ignore(record => record.child_type_text)
						.Ignore(record => record.image)
						;

					cfg.CreateMap<SnDTO, SnViewModel>()
						.Ignore(record => record.image)
						.Ignore(record => record.linkedTables)
						.Ignore(record => record.production_id)
						.Ignore(r => r.retrieve_purpose_text)
						.Ignore(r => r.last_change_date)
						.Ignore(record => record.parent_serial);


					// A wrapper's children are always reported as packets: type and type_text come
					// from the Packet constant rather than from the source, and child_amount is
					// fixed at 0.
					cfg.CreateMap<SnDTO, ChildViewModel>()
						.ForMember(d => d.id, opt => opt.MapFrom(src => src.id))
						.ForMember(d => d.serial, opt => opt.MapFrom(src => src.serial))
						.ForMember(d => d.type, opt => opt.MapFrom(src => (int)PackageType.eType.Packet))
						.ForMember(d => d.type_text, opt => opt.MapFrom(src => PackageType.Description(PackageType.eType.Packet)))
						.ForMember(d => d.status, opt => opt.MapFrom(src => src.status))
						.ForMember(d => d.status_text, opt => opt.MapFrom(src => PackageStatus.Description(src.status)))
						.ForMember(d => d.status_color, opt => opt.MapFrom(src => PackageStatus.TableColor(src.status)))
						.ForMember(d => d.child_amount, opt => opt.MapFrom(src => 0));
				}
				);
			// Throws while the controller is constructed if any destination member is neither
			// mapped nor ignored, so a new view-model property must be added to a map or an Ignore
			// list.
			config.AssertConfigurationIsValid();
			mapper = config.CreateMapper();
		}

		// GET: Operator/Wrapper
		public ActionResult Index()
		{
			// CheckUser assigns result; the lists are filled only when it returns true, and
			// whatever it put in result is returned either way.
			ActionResult result;
			if (CheckUser(out result))
			{
				CheckLicense();
				PopulatePackageStatusList();
				PopulateOperationList();
			}

			return result;
		}

		#region Таблица

		/// <summary>
		/// The same table endpoint narrowed to status Printed, optionally within one batch, with no
		/// text or date filters.
		/// </summary>
		public ActionResult GetPrintedOnlyAjax(TableParams param, int? batch_id)
		{
			return GetListAjax(param, batch_id, null, null, (int)PackageStatus.eStatus.Printed, null, null, null);
		}

		/// <summary>
		/// Values are the column indexes DataTables sends in order[].column; the colour and id
		/// items of each row (indexes 5 and 6) have no entry, so ordering by them sets no sort
		/// flag.
		/// </summary>
		enum eColumns
		{
			Date = 0,  // Не менять порядок, он должен совпадать с порядком столбцов в DataTable
			Batch = 1, // Не менять порядок, он должен совпадать с порядком столбцов в DataTable
			Serial = 2, // Не менять порядок, он должен совпадать с порядком столбцов в DataTable
			ChildAmount = 3, // Не менять порядок, он должен совпадать с порядком столбцов в DataTable
			Status = 4, // Не менять порядок, он должен совпадать с порядком столбцов в DataTable
		}

		/// <summary>
		/// Builds the DataTables server-side reply: draw echoes the request counter, recordsTotal
		/// is the unfiltered wrapper count, recordsFiltered comes from the filtered query, and data
		/// is one page of param.length rows starting at param.start.
		/// </summary>
		public ActionResult GetListAjax(TableParams param, int? batch_id, string batch_serial, string sn, int? status, string filter_date, string product_gtin, string product_name)
		{
			var recordsTotal = GetWrapperCount();

			var wrappers_filter = PrepareFilter(param, batch_id, batch_serial, sn, status, filter_date, product_gtin, product_name);
			long recordsFiltered;
			var wrappers = GetWrappersByFilter(wrappers_filter, out recordsFiltered, param.start, param.length);

			// Each row is a string array whose first five items follow eColumns; item 5 is the
			// status colour and item 6 the wrapper id, which the client uses but cannot sort by.
			var data = wrappers.Select(c => new[] {
					c.create_date.ToString("dd.MM.yyyy HH:mm:ss"),
					c.batch_serial,
					c.serial,
					c.child_amount.ToString(),
					PackageStatus.Description(c.status),
					PackageStatus.TableColor(c.status),
					c.id.ToString() });

			return Json(new {
				draw = param.draw,
				recordsTotal = recordsTotal,
				recordsFiltered = recordsFiltered,
				data = data,
			}, JsonRequestBehavior.AllowGet);
		}

		/// <summary>
		/// Copies the request filters unchanged into the DTO and sets get_all_if_not_filtered; of
		/// the ordering entries, only the first is honoured.
		/// </summary>
		private static WrapperFilterDTO PrepareFilter(TableParams param, int? batch_id, string batch_serial, string sn, int? status, string filter_date, string product_gtin, string product_name)
		{
			var wrappers_filter = new WrapperFilterDTO
			{
				get_all_if_not_filtered = true,
				batch_serial = batch_serial,
				serial = sn,
				date = filter_date,
				product_gtin = product_gtin,
				product_name = product_name,
				batch_id = batch_id,
				status = status
			};

			// Сортировка
			var order_0 = param.order.FirstOrDefault();
			// With no ordering entry, neither a sort flag nor direction_asc is set.
			if (order_0 != null)
			{
				// At most one sort flag is set; an index outside 0–4, such as 5, matches no case
				// and leaves every flag false, while direction_asc is still taken from dir.
				switch ((eColumns)order_0.column)
				{
					case eColumns.Date:
						wrappers_filter.sort_by_date = true;
						break;
					case eColumns.Batch:
						wrappers_filter.sort_by_batch = true;
						break;
					case eColumns.Serial:
						wrappers_filter.sort_by_serial = true;
						break;
					case eColumns.ChildAmount:
						wrappers_filter.sort_by_child_amount = true;
						break;
					case eColumns.Status:
						wrappers_filter.sort_by_status = true;
						break;
				}
				// Any dir other than asc in any letter case, for example "desc" or "", gives
				// descending order.
				wrappers_filter.direction_asc = order_0.dir.ToLower() == "asc";
			}

			return wrappers_filter;
		}
		#endregion

		#region Страница
		/// <summary>
		/// Opens the list page pre-filtered to one batch; when id is null or no batch matches,
		/// result is left as CheckUser set it, with View("Index") as the fallback passed in.
		/// </summary>
		[HttpGet]
		public ActionResult Batch(int? id)
		{
			ActionResult result = null;
			if (CheckUser(out result, View("Index")))
			{
				CheckLicense();

				PopulatePackageStatusList();
				PopulateOperationList();

				if (id != null)
				{
					var batch = GetBatchByID(id);
					if (batch != null)
					{
						result = View("Index", new BatchViewModel
						{
							batch_id = batch.batch_id,
							batch_serial = batch.batch_serial
						});
					}
				}
			}

			return result;
		}

		/// <summary>
		/// This action overloads Controller.View; inside it, View("Index") and View(model) bind to
		/// the base overloads taking a string and an object, because neither argument is an int?.
		/// </summary>
		[HttpGet]
		public ActionResult View(int? id)
		{
			ActionResult result;
			if (CheckUser(out result, HttpNotFound()))
			{
				CheckLicense();

				PopulateOperationList();
				// The count returned here also fills ViewBag.SnList and later replaces whatever
				// child_amount the mapped DTO held.
				var childCount = PopulateSnList(id);

				if (id != null)
					try
					{
						var dto = GetWrapperByID(id);
						if (dto != null)
						{
							var model = mapper.Map<WrapperDTO, WrapperViewModel>(dto);
							model.company_code = settingsDto.company_id;
							model.level = 1;
							// The barcode is rendered from the model's ToString, so it must run
							// after the other properties it may use are set; level 1 is a constant
							// for wrappers.
							model.image = BarCodeHelper.GetBarCode(model.ToString());
							model.child_amount = childCount;
							model.product_tnved = settingsDto.tnved;
							result = View(model);
						}
					}
					catch (System.Data.Entity.Validation.DbEntityValidationException ex)
					{
						// Entity validation failures are flattened into one message by
						// ValidationExceptionParser, and other exceptions contribute their
						// Message; in both cases result stays as CheckUser set it.
						ModelState.AddModelError(string.Empty, ValidationExceptionParser.Parse(ex));
					}
					catch (Exception ex)
					{
						ModelState.AddModelError(string.Empty, ex.Message);
					}
			}

			return result;
		}

		/// <summary>
		/// Lists the SN records whose parent is this wrapper, stores them in ViewBag.SnList and
		/// returns their count; a null parent_id gives an empty list and 0, and recordsFiltered is
		/// only needed by the call signature.
		/// </summary>
		private int PopulateSnList(int? parent_id)
		{
			var list = new List<SnViewModel>();
			if (parent_id != null)
			{
				long recordsFiltered;
				var sns = GetSnsByFilter(new SnFilterDTO
				{
					parent_type = (int)PackageType.eType.Wrapper,
					parent_id = parent_id
				}, out recordsFiltered);
				list = mapper.Map<List<SnDTO>, List<SnViewModel>>(sns);
			}
			ViewBag.SnList = list;
			return list.Count;
		}

		/// <summary>
		/// Returns the wrapper's related records as [table, info, url] triples; the not-found reply
		/// is the default and is replaced only when the wrapper exists.
		/// </summary>
		public ActionResult LoadLinkedTablesAjax(int? id)
		{
			var result = Json(new { success = false, description = $"{PackageType.Description(PackageType.eType.Wrapper)} не найдена" }, JsonRequestBehavior.AllowGet);
			if (id != null)
			{
				var dto = GetWrapperByID(id);
				if (dto != null)
				{
					var model = mapper.Map<WrapperViewModel>(dto);
					LoadLinkedTables(dto, model);
					result = Json(new
					{
						success = true,
						tables = model.linkedTables.Select(c => new[] { c.table, c.info, c.url })
					}, JsonRequestBehavior.AllowGet);
				}
			}
			return result;
		}

		/// <summary>
		/// Production is added first and the parent case second, which fixes the order of the
		/// returned triples.
		/// </summary>
		private void LoadLinkedTables(WrapperDTO dto, WrapperViewModel model)
		{
			LoadProduction(dto, model);
			LoadParent(dto, model);
		}

		/// <summary>
		/// parent_id is treated as a case id here.
		/// </summary>
		private void LoadParent(WrapperDTO dto, WrapperViewModel model)
		{
			if (dto.parent_id != null)
				AddLinkToCase(dto.parent_id.Value, model);
		}

		private void LoadProduction(WrapperDTO dto, WrapperViewModel model)
		{
			// The production is looked up by the wrapper's production_id.
			var production = GetProductionByID(dto.production_id);
			if (production != null)
			{
				model.linkedTables.Add(new LinkedTableViewModel
				{
					table = "Производство",
					info = production.order_name,
					url = Url.Action("View", "Production", new { id = production.id })
				});
			}
		}

		/// <summary>
		/// Adds a link to the case card, showing the case serial; nothing is added when no case has
		/// that id.
		/// </summary>
		private void AddLinkToCase(int id, WrapperViewModel model)
		{
			var bunch = GetCaseByID(id);
			if (bunch != null)
			{
				model.linkedTables.Add(new LinkedTableViewModel
				{
					table = PackageType.Description(PackageType.eType.Case),
					info = bunch.serial,
					url = Url.Action("View", "Case", new { id = bunch.id })
				});
			}
		}

		#endregion

		#region Упаковка(пачка)

		/// <summary>
		/// Takes a wrapper out of its case and marks it Printed; a wrapper that has no parent, like
		/// a null result from the lookup path, yields a null result rather than a JSON reply.
		/// </summary>
		public ActionResult RetrieveAjax(int? id)
		{
			ActionResult result = null;
			if (id != null)
			{
			    var dto = GetWrapperByID(id);
				if (dto != null)
				{
					// Извлекать можно только вложенную упаковку
					if (dto.parent_id != null)
					{
						// Must run before parent_id is set to null below, because CascadeUpdate
						// finds the case through dto.parent_id.
						CascadeUpdate(dto);

						dto.parent_id = null;
						dto.status = (int)PackageStatus.eStatus.Printed;

						result = Json(new { success = true, description = $"{PackageType.Description(PackageType.eType.Wrapper)} извлечена", item = mapper.Map<WrapperViewModel>(dto) }, JsonRequestBehavior.AllowGet);
					}
				}
				else
				{
					result = Json(new { success = false, description = $"{PackageType.Description(PackageType.eType.Wrapper)} не найдена" }, JsonRequestBehavior.AllowGet);
				}
			}
			else
			{
				result = Json(new { success = false, description = "Идентификатор не задан" }, JsonRequestBehavior.AllowGet);
			}
			return result;
		}

		/// <summary>
		/// Asks the command service through CmdClient to create a wrapper in the batch with this
		/// serial, and returns the new package id; a null response is reported as a task error, and
		/// an unknown batch serial leaves result null.
		/// </summary>
		public ActionResult CreateAjax(string batch_serial)
		{
			ActionResult result = null;
			if (!String.IsNullOrEmpty(batch_serial))
			{
				var batch = GetBatchBySerial(batch_serial);
				if (batch != null)
				{
					var response = (Protocol.Response.CreatePackageResponse)CmdClient.SendRequest(new Protocol.Request.CreatePackageRequest()
					{
						BatchId = batch.batch_id,
						PackageType = (int)PackageType.eType.Wrapper
					});
					if (response != null)
					{
						if (response.Result)
						{
							result = Json(new { success = true, package_id = response.PackageId }, JsonRequestBehavior.AllowGet);
						}
						else
						{
							result = Json(new { success = false, description = response.Description }, JsonRequestBehavior.AllowGet);
						}
					}
					else
					{
						result = Json(new { success = false, description = "Ошибка выполнения задания" }, JsonRequestBehavior.AllowGet);
					}
				}
			}
			else
			{
				result = Json(new { success = false, description = "Серия не задана" }, JsonRequestBehavior.AllowGet);
			}
			return result;
		}

		public ActionResult DeleteAjax(int? id)
		{
			// Failure is the default reply, kept when id is null or the wrapper is not found; once
			// found, DeleteWrapper is called and success is returned.
			var result = Json(new { success = false, description = "Ошибка удаления" }, JsonRequestBehavior.AllowGet);
			if (id != null)
			{
				var wrapperDto = GetWrapperByID(id);
				if (wrapperDto != null)
				{
					var batchDto = GetProductionByID(wrapperDto.production_id);
					// The production's wrapper_ok counter, while the order is there, is lowered for
					// the deleted wrapper and clamped at zero.
					if (batchDto != null)
					{
						// Example: wrapper_ok 5 becomes 4, while 0 becomes -1 and is set back to
						// 0.
						batchDto.wrapper_ok = batchDto.wrapper_ok - 1;
						if (batchDto.wrapper_ok < 0)
							batchDto.wrapper_ok = 0;
					}

					DeleteWrapper(id);

					result = Json(new { success = true }, JsonRequestBehavior.AllowGet);
				}
			}
			return result;
		}

		/// <summary>
		/// Links one SN to the wrapper: the child becomes Aggregated under parent_type Wrapper, and
		/// the parent's count grows by one and its child_type becomes Packet. The parent's status
		/// is left to the caller; Pack and Repack lift Empty to Printed.
		/// </summary>
		private void AddChild(WrapperDTO parent, SnDTO child)
		{
			child.parent_id = parent.id;
			child.parent_type = (int)PackageType.eType.Wrapper;
			child.status = (int)PackageStatus.eStatus.Aggregated;

			parent.child_amount++;
			parent.child_type = (int)PackageType.eType.Packet;
		}

		/// <summary>
		/// Reverse of AddChild: the child returns to Printed with no parent, and the count drops
		/// with a floor of zero. Example: child_amount 1 becomes 0 and the wrapper turns Empty; 0
		/// stays 0 and also turns Empty.
		/// </summary>
		private void RemoveChild(WrapperDTO parent, SnDTO child)
		{
			child.parent_id = null;
			child.parent_type = null;
			child.status = (int)PackageStatus.eStatus.Printed;

			parent.child_amount--;
			if (parent.child_amount < 0) parent.child_amount = 0;

			if (parent.child_amount == 0) parent.status = (int)PackageStatus.eStatus.Empty;
		}

		public ActionResult SaveAjax(int? id, int? status, List<int> addedItems, List<int> removedItems)
		{
			ActionResult result = null;

			if (id == null)
			{
				result = Json(new { success = false, description = "Идентификатор не задан" }, JsonRequestBehavior.AllowGet);
			}
			return result;
		}

		/// <summary>
		/// Adds children and then removes them in one call; only SNs currently Printed are added
		/// and only those currently Aggregated are removed, and other ids are skipped without
		/// error. Example: an Empty wrapper with 0 children and two Printed ids in addedItems ends
		/// with child_amount 2 and status Printed.
		/// </summary>
		public ActionResult Repack(int? id, List<int> addedItems, List<int> removedItems)
		{
			var wrapper = GetWrapperByID(id);
			if (wrapper != null)
			{
				// Добавляем
				if (addedItems != null && addedItems.Count > 0)
				{
					// ToList runs the status filter over every fetched SN before any AddChild
					// changes a status, and it provides List.ForEach.
					GetSnsByIDs(addedItems).Where(x => x.status == (int)PackageStatus.eStatus.Printed)
						.ToList().ForEach(x => AddChild(wrapper, x));
					if (wrapper.status == (int)PackageStatus.eStatus.Empty && wrapper.child_amount > 0)
						wrapper.status = (int)PackageStatus.eStatus.Printed;
				}

				// Убираем
				if (removedItems != null && removedItems.Count > 0)
				{
					GetSnsByIDs(removedItems).Where(x => x.status == (int)PackageStatus.eStatus.Aggregated)
						.ToList().ForEach(x => RemoveChild(wrapper, x));
					// Checked after the removals whether or not any id matched, so a wrapper
					// already at zero children is set Empty.
					if (wrapper.child_amount == 0)
						wrapper.status = (int)PackageStatus.eStatus.Empty;
				}

				return Json(new WebResult
				{
					Result = true,
					Item = mapper.Map<WrapperViewModel>(wrapper),
					Description = $"{PackageType.Description(PackageType.eType.Wrapper)} № {wrapper.serial} переупакована"
				}, JsonRequestBehavior.AllowGet);

			}
			else
			{
				return Json(new WebResult
				{
					Result = false,
					Description = $"{PackageType.Description(PackageType.eType.Wrapper)} не найдена"
				}, JsonRequestBehavior.AllowGet);
			}
		}

		/// <summary>
		/// The adding step of Repack without removal; the reply's description marks it as manual
		/// aggregation.
		/// </summary>
		public ActionResult Pack(int? id, List<int> addedItems)
		{
			var wrapper = GetWrapperByID(id);
			if (wrapper != null)
			{
				// Добавляем
				if (addedItems != null && addedItems.Count > 0)
				{
					GetSnsByIDs(addedItems).Where(x => x.status == (int)PackageStatus.eStatus.Printed)
						.ToList().ForEach(x => AddChild(wrapper, x));
					if (wrapper.status == (int)PackageStatus.eStatus.Empty && wrapper.child_amount > 0)
						wrapper.status = (int)PackageStatus.eStatus.Printed;
				}

				return Json(new WebResult
				{
					Result = true,
					Item = mapper.Map<WrapperViewModel>(wrapper),
					Description = $"Ручная агрегация: {PackageType.Description(PackageType.eType.Wrapper)} № {wrapper.serial}"
				}, JsonRequestBehavior.AllowGet);

			}
			else
			{
				return Json(new WebResult
				{
					Result = false,
					Description = $"{PackageType.Description(PackageType.eType.Wrapper)} не найдена"
				}, JsonRequestBehavior.AllowGet);
			}
		}
		#endregion

		#region Вложения
		/// <summary>
		/// Checks a packet before the client adds it: it must exist by serial, be Printed and
		/// belong to the wrapper's batch. Nothing is changed here, and success returns the packet
		/// as a ChildViewModel. A null id, an unknown wrapper or an empty serial leaves result
		/// null.
		/// </summary>
		public ActionResult AddChildAjax(int? id, string serial)
		{
			ActionResult result = null;
			if (id != null)
			{
				var parent = GetWrapperByID(id);
				if (parent != null && !String.IsNullOrEmpty(serial))
				{
					var enabledStatus = new List<int> { (int)PackageStatus.eStatus.Printed };
					var dto = GetSnBySerial(serial);
                    if (dto != null)
					{
						if (enabledStatus.Contains(dto.status))
						{
							if (dto.batch_id == parent.batch_id)
							{
								result = Json(new
								{
									success = true,
									item = mapper.Map<ChildViewModel>(dto),
									description = $"{PackageType.Description(PackageType.eType.Packet)} № {serial} добавлена"
								}, JsonRequestBehavior.AllowGet);
							}
							else
							{
								result = Json(new
								{
									success = false,
									description = $"{PackageType.Description(PackageType.eType.Packet)} № {serial} из другой серии"
								}, JsonRequestBehavior.AllowGet);
							}
						}
						else
						{
							result = Json(new
							{
								success = false,
								description = $"{PackageType.Description(PackageType.eType.Packet)} № {serial} имеет неподходящий статус '{PackageStatus.Description(dto.status)}'"
							}, JsonRequestBehavior.AllowGet);
						}
					}
					else
					{
						result = Json(new
						{
							success = false,
							description = $"Упаковка № {serial} не найдена"
						}, JsonRequestBehavior.AllowGet);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Detaches one packet from the wrapper found through the child's parent_id. When the count
		/// drops to zero or below, the wrapper turns Empty and UpdateParent detaches it from its
		/// case as well. Example: child_amount 1 becomes 0, status Empty, and the case's count is
		/// lowered.
		/// </summary>
		public ActionResult RetrieveChildAjax(int? id)
		{
			ActionResult result = null;
			if (id != null)
			{
				var dto = GetSnByID(id);
				if (dto != null)
				{
					var parent = GetWrapperByID(dto.parent_id);
					if (parent != null)
					{
						parent.child_amount--;
						if (parent.child_amount <= 0)
						{
							parent.child_amount = 0;
							parent.status = (int)PackageStatus.eStatus.Empty;
							UpdateParent(parent);
						}
						dto.status = (int)PackageStatus.eStatus.Printed;
						dto.parent_id = null;
						dto.parent_type = null;

						result = Json(new { success = true, child_id = dto.id, child_barcode = dto.serial, item = mapper.Map<WrapperViewModel>(parent) }, JsonRequestBehavior.AllowGet);
					}
					else
					{
						result = Json(new { success = false, description = "Упаковка верхнего уровня не найдена" }, JsonRequestBehavior.AllowGet);
					}
				}
				else
				{
					result = Json(new { success = false, description = "Вложение не найдено" }, JsonRequestBehavior.AllowGet);
				}
			}
			else
			{
				result = Json(new { success = false, description = "Идентификатор вложения не задан" }, JsonRequestBehavior.AllowGet);
			}
			return result;
		}

		/// <summary>
		/// The parameter is the wrapper being detached from its case; CascadeUpdate must run before
		/// parent_id is cleared, since it reads that id.
		/// </summary>
		private void UpdateParent(WrapperDTO child)
		{
			if (child.parent_id != null)
			{
				CascadeUpdate(child);
				child.parent_id = null;
			}
		}

		/// <summary>
		/// Lowers the child count of the case that holds this wrapper, with a floor of zero. When
		/// the case reaches zero it turns Empty and is detached from its pallet, whose count drops
		/// the same way and turns Empty at zero. The wrapper's own parent_id is left to the caller.
		/// Example: a case with 1 child in a pallet with 3 ends at 0, Empty and unlinked, and the
		/// pallet at 2.
		/// </summary>
		private void CascadeUpdate(WrapperDTO parent)
		{
			var bunch = GetCaseByID(parent.parent_id);
			if (bunch != null)
			{
				bunch.child_amount--;
				if (bunch.child_amount < 0) bunch.child_amount = 0;
				if (bunch.child_amount == 0)
				{
					bunch.status = (int)PackageStatus.eStatus.Empty;

					if (bunch.parent_id != null)
					{
						var box = GetPalletByID(bunch.parent_id);
						// The case's link is cleared even when no pallet has that id.
						bunch.parent_id = null;
						if (box != null)
						{
							box.child_amount--;
							if (box.child_amount <= 0)
							{
								box.child_amount = 0;
								box.status = (int)PackageStatus.eStatus.Empty;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Rows are [id, type text, serial, status text, colour], with the type always the Packet
		/// description; the not-found reply comes only from a null id, and an id with no children
		/// gives success with empty data.
		/// </summary>
		public ActionResult GetChildListAjax(int? id)
		{
			ActionResult result = null;
			if (id != null)
			{
				long recordsFiltered;
				var wrappers = GetSnsByFilter(new SnFilterDTO
				{
					parent_id = id,
					parent_type = (int)PackageType.eType.Wrapper
				}, out recordsFiltered);

				var data = wrappers.Select(c => new[] {
					c.id.ToString(),
					PackageType.Description(PackageType.eType.Packet),
					c.serial,
					PackageStatus.Description(c.status),
					PackageStatus.TableColor(c.status) });
				result = Json(new { success = true, data = data }, JsonRequestBehavior.AllowGet);
			}
			else
			{
				result = Json(new { success = false, description = $"{PackageType.Description(PackageType.eType.Wrapper)} не найдена" }, JsonRequestBehavior.AllowGet);
			}
			return result;
		}
		#endregion

		#region Распаковка(единичной абгрегации)

		public ActionResult UnpackAjax(int? id)
		{
			ActionResult result = null;
			if (CheckUser(out result, HttpNotFound()))
			{
				CheckLicense();

				if (id != null)
				{
					var dto = GetWrapperByID(id);
					if (dto != null)
					{
						result = Json(new { success = false, description = "Not implemented" }, JsonRequestBehavior.AllowGet);
					}
					else
					{
						result = Json(new { success = false, description = $"{PackageType.Description(PackageType.eType.Wrapper)} не найдена" }, JsonRequestBehavior.AllowGet);
					}
				}
				else
				{
					result = Json(new { success = false, description = "Не задан идентификатор" }, JsonRequestBehavior.AllowGet);
				}
			}
			return result;
		}

		/// <summary>
		/// Finds a wrapper by serial and unpacks it through Unpack; an empty serial or no matching
		/// wrapper returns false with a message and leaves dto null.
		/// </summary>
		public bool UnpackWrapper(string serial, out WrapperDTO dto, out string description)
		{
			var result = true;

			dto = null;
			description = "";

			if (!String.IsNullOrEmpty(serial))
			{

				dto = GetWrapperBySerial(serial);
				if (dto != null)
				{
					result = Unpack(dto, out description);
				}
				else
				{
					result = false;
					description = "Бандероль не найдена";
				}
			}
			else
			{
				result = false;
				description = "Серийный номер не задан";

			}
			return result;
		}

		/// <summary>
		/// The same child reset as RemoveChild, but it changes no parent counter; Unpack zeroes the
		/// wrapper's count itself.
		/// </summary>
		private void ResetParent(SnDTO dto)
		{
			dto.parent_id = null;
			dto.parent_type = null;
			dto.status = (int)PackageStatus.eStatus.Printed;
		}
		/// <summary>
		/// Only Aggregated or Printed wrappers can be unpacked. Children are reset through a
		/// parent_id and Wrapper-type filter, the wrapper turns Empty with zero children, and a
		/// wrapper inside a case is detached through CascadeUpdate before parent_id is cleared. Any
		/// other status returns false with a message naming it.
		/// </summary>
		private bool Unpack(WrapperDTO dto, out string description)
		{
			var result = true;
			description = "";
			var unpackEnabled = new List<int> { (int)PackageStatus.eStatus.Aggregated, (int)PackageStatus.eStatus.Printed };
			if (unpackEnabled.Contains(dto.status))
			{
				// Распаковываем единичную агрегацию
				if (dto.child_amount > 0)
				{
					long recordsFinltered;
					var filter = new SnFilterDTO();
					filter.parent_id = dto.id;
					filter.parent_type = (int)PackageType.eType.Wrapper;

					GetSnsByFilter(filter, out recordsFinltered).ForEach(x => ResetParent(x));
				}

				dto.child_amount = 0;
				dto.status = (int)PackageStatus.eStatus.Empty;

				description = $"Распаковка: {PackageType.Description(PackageType.eType.Wrapper)} № {dto.serial}";

				if (dto.parent_id != null)
				{
					CascadeUpdate(dto);
					dto.parent_id = null;
				}

			}
			else
			{
				result = false;
				description = $"Бандероль № {dto.serial} в статусе '{PackageStatus.Description(dto.status)}' не может быть распакована";
			}

			return result;
		}
        #endregion

        #region Печать этикеток

        public ActionResult GetPrinterSettings()
        {
            return null;
        }

        public ActionResult PrintLabelAjax(int? printer_id, int? template_id, int? item_id)
        {
            ActionResult result = null;
            if (CheckUser(out result, View("Index")))
            {
                CheckLicense();
            }

            return result;
        }
        #endregion
    }

}
