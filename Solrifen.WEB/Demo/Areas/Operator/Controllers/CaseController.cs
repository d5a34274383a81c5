/*
 * Serves operator pages and JSON endpoints for cases: paged, sorted lists, a detail page with
 * children and links to pallet and production records, case creation through a command request,
 * and moving packets or wrappers into and out of a case. Records are read and changed through
 * helpers inherited from BasicController, and most endpoints reply with a Result flag plus a
 * Description message. One mapper, built in the constructor, turns DTOs into view models for all
 * actions. Child handling branches on the case's child_type: a child that joins goes from Printed
 * to Aggregated, one that leaves returns to Printed, and a case whose child_amount reaches zero
 * becomes Empty.
 */
using AutoMapper;
using BarcodeLib;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Interfaces;
using Solrifen.BLL.Logic;
using Solrifen.BLL.Services;
using Solrifen.Protocol.Request;
using Solrifen.Protocol.Response;
using Solrifen.WEB.Demo.Models;
using Solrifen.WEB.Demo.Services;
using Solrifen.WEB.Demo.Util;
using Solrifen.WEB.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Solrifen.WEB.Demo.Areas.Operator.Controllers
{
    /// <summary>
    /// Every action of the controller requires the caller to be in the named role, and ASP.NET MVC
    /// checks this before any action code runs, CheckUser included.
    /// </summary>
    [Authorize(Roles = "Оператор")]
    public class CaseController : BasicController
    {
        // GET: /Operator/Case/
        private IMapper mapper;

        /// <summary>
        /// Registers six maps and validates them before the mapper is created. A map that leaves a
        /// destination member without a source therefore stops the constructor, instead of failing
        /// later inside an action.
        /// </summary>
        public CaseController()
        {
            MapperConfiguration config = new MapperConfiguration(cfg =>
            {
                // The label model's members that CaseDTO cannot supply are ignored here.
                // GetItemAjax sets company_code, level and image itself after mapping, and
                // product_tnved is not set on that path.
                cfg.CreateMap<CaseDTO, CaseLabelViewModel>().
                    Ignore(record => record.product_tnved).
                    Ignore(record => record.company_code).
                    Ignore(record => record.level).
                    Ignore(record => record.image);
                // Ignored members are filled by callers after mapping. View sets company_code,
                // level, image and product_tnved, and LoadLinkedTables appends link rows to
                // linkedTables, which LoadLinkedTablesAjax then turns into arrays.
                cfg.CreateMap<CaseDTO, CaseViewModel>().
                    Ignore(record => record.linkedTables).
                    Ignore(record => record.child_type_text).
                    Ignore(record => record.status_text).
                    Ignore(record => record.status_color).
                    Ignore(record => record.product_tnved).
                    Ignore(record => record.company_code).
                    Ignore(record => record.image).
                    Ignore(record => record.level);
                // PopulateChildList uses this map to fill ViewBag.ChildList when a case holds
                // packets. The ignored members are left unset on that path.
                cfg.CreateMap<SnDTO, SnViewModel>().
                    Ignore(record => record.linkedTables).
                    Ignore(record => record.image).
                    Ignore(record => record.production_id).
                    Ignore(r => r.retrieve_purpose_text).
                    Ignore(r => r.last_change_date).
                    Ignore(record => record.parent_serial);
                // PopulateChildList uses this map when the case holds wrappers instead of packets.
                // As with the packet map, the ignored members are not filled afterwards.
                cfg.CreateMap<WrapperDTO, WrapperViewModel>().
                    Ignore(record => record.company_code).
                    Ignore(record => record.linkedTables).
                    Ignore(record => record.product_tnved).
                    Ignore(record => record.level).
                    Ignore(record => record.child_type_text).
                    Ignore(record => record.child_amount).
                    Ignore(record => record.parent_serial).
                    Ignore(record => record.image);
                // Turns one packet into the child-table row that AddPacket returns. type and
                // type_text are fixed to Packet whatever the source holds, and status_text and
                // status_color are looked up in PackageStatus from the numeric status.
                // child_amount is set to 0 for every packet row.
                cfg.CreateMap<SnDTO, ChildViewModel>().
                    ForMember(d => d.id, opt => { opt.MapFrom(src => src.id); }).
                    ForMember(d => d.serial, opt => { opt.MapFrom(src => src.serial); }).
                    ForMember(d => d.type, opt => { opt.MapFrom(src => (int)PackageType.eType.Packet); }).
                    ForMember(d => d.type_text, opt => { opt.MapFrom(src => PackageType.Description(PackageType.eType.Packet)); }).
                    ForMember(d => d.status, opt => { opt.MapFrom(src => src.status); }).
                    ForMember(d => d.status_text, opt => { opt.MapFrom(src => PackageStatus.Description(((int)src.status))); }).
                    ForMember(d => d.status_color, opt => { opt.MapFrom(src => PackageStatus.TableColor(((int)src.status))); }).
                    ForMember(d => d.child_amount, opt => { opt.MapFrom(src => 0); });
                // Same row shape for a wrapper, with type fixed to Wrapper. child_amount is mapped
                // to 0 here, whereas the rows built in GetWrappersForCase show the wrapper's own
                // child_amount.
                cfg.CreateMap<WrapperDTO, ChildViewModel>().
                    ForMember(d => d.id, opt => { opt.MapFrom(src => src.id); }).
                    ForMember(d => d.serial, opt => { opt.MapFrom(src => src.serial); }).
                    ForMember(d => d.type, opt => { opt.MapFrom(src => (int)PackageType.eType.Wrapper); }).
                    ForMember(d => d.type_text, opt => { opt.MapFrom(src => PackageType.Description(PackageType.eType.Wrapper)); }).
                    ForMember(d => d.status, opt => { opt.MapFrom(src => src.status); }).
                    ForMember(d => d.status_text, opt => { opt.MapFrom(src => PackageStatus.Description(((int)src.status))); }).
                    ForMember(d => d.status_color, opt => { opt.MapFrom(src => PackageStatus.TableColor(((int)src.status))); }).
                    ForMember(d => d.child_amount, opt => { opt.MapFrom(src => 0); });
            });
            // Throws if any destination member of the six maps is neither mapped nor ignored, so
            // each view-model member without a source must appear with Ignore above. A member
            // added to a view model without a map or an Ignore makes constructing this controller
            // throw.
            config.AssertConfigurationIsValid();
            this.mapper = config.CreateMapper();
        }

        /// <summary>
        /// The reply is whatever CheckUser puts into result. Only when CheckUser returns true are
        /// the license check run and the status and operation lists prepared before that reply is
        /// sent.
        /// </summary>
        public ActionResult Index()
        {
            ActionResult result;
            // Null is passed as CheckUser's fallback here, while the other page actions pass
            // HttpNotFound() or View("Index").
            if (CheckUser(out result, null))
            {
                CheckLicense();
                PopulatePackageStatusList();
                PopulateOperationList();
            }
            return result;
        }

        /// <summary>
        /// Returns the links of one case as rows of three strings (table name, info text and URL)
        /// for a client-side table. The reply starts as the not-found message and stays that way
        /// for a null id or an id with no case.
        /// </summary>
        public ActionResult LoadLinkedTablesAjax(int? id)
        {
            ActionResult result = Json(new
            {
                Result = false,
                Description = "Гофрокороб не найден",
            }, JsonRequestBehavior.AllowGet);
            if (id != null)
            {
                CaseDTO dto = GetCaseByID(id);
                if (dto == null)
                    return result;
                // The map ignores linkedTables, so LoadLinkedTables fills it from dto's parent_id
                // and production_id.
                CaseViewModel model = mapper.Map<CaseViewModel>(dto);
                LoadLinkedTables(dto, model);
                // Each link row becomes an array in the fixed order table, info, url. The pallet
                // row, when present, comes before the production row.
                result = Json(new
                {
                    Result = true,
                    Tables = model.linkedTables.Select(c => new string[] { c.table, c.info, c.url })
                }, JsonRequestBehavior.AllowGet);
            }
            return result;
        }

        /// <summary>
        /// Adds at most two links, the pallet first and then the production record. The order here
        /// is the order of rows the client receives.
        /// </summary>
        private void LoadLinkedTables(CaseDTO dto, CaseViewModel model)
        {
            LoadParent(dto, model);
            LoadProduction(dto, model);
        }

        /// <summary>
        /// Here a case's parent_id is always read as a pallet id. When it is null, no pallet link
        /// is added.
        /// </summary>
        private void LoadParent(CaseDTO dto, CaseViewModel model)
        {
            if (dto.parent_id != null)
            {
                AddLinkToPallet((int)dto.parent_id, model);
            }
        }

        private void LoadProduction(CaseDTO dto, CaseViewModel model)
        {
            // The production record is looked up by the case's production_id. If no record is found, no
            // link is added.
            ProductionDTO prod = GetProductionByID(dto.production_id);
            if (prod != null)
            {
                // The production link shows the order name and points to the View action of the
                // Production controller for that record's id.
                model.linkedTables.Add(new LinkedTableViewModel()
                {
                    table = "Производство",
                    info = prod.order_name,
                    url = Url.Action("View", "Production", new { id = prod.id })
                });
            }
        }

        /// <summary>
        /// Looks the pallet up by id and adds one link labelled with the pallet type's description,
        /// showing the pallet serial and pointing to Pallet/View. An unknown id adds nothing.
        /// </summary>
        private void AddLinkToPallet(int id, CaseViewModel model)
        {
            PalletDTO pallet = GetPalletByID(id);
            if (pallet != null)
            {
                model.linkedTables.Add(new LinkedTableViewModel()
                {
                    table = PackageType.Description(PackageType.eType.Pallet),
                    info = pallet.serial,
                    url = Url.Action("View", "Pallet", new { id = pallet.id })
                });
            }
        }


        /// <summary>
        /// Creates a new case in a batch by sending a CreatePackageRequest with the batch's
        /// batch_id and the Case package type, then replies with the new PackageId. An empty serial
        /// gives the missing-series message. A serial that matches no batch leaves result null,
        /// which MVC sends as an empty response.
        /// </summary>
        public ActionResult CreateAjax(string batch_serial)
        {
            ActionResult result = null;
            if (!String.IsNullOrEmpty(batch_serial))
            {
                BatchDTO batch = GetBatchBySerial(batch_serial);
                if (batch != null)
                {
                    // The reply object is cast directly to CreatePackageResponse. A null reply is
                    // reported below as a failed task, and a reply with Result false passes its
                    // own Description through to the client.
                    CreatePackageResponse response = (CreatePackageResponse)CmdClient.SendRequest(new CreatePackageRequest()
                    {
                        BatchId = batch.batch_id,
                        PackageType = (int)PackageType.eType.Case,
                    });
                    if (response != null)
                    {
                        if (response.Result)
                        {
                            result = Json(new
                            {
                                Result = true,
                                id = response.PackageId,
                            }, JsonRequestBehavior.AllowGet);
                        }
                        else
                        {
                            result = Json(new
                            {
                                Result = false,
                                Description = response.Description
                            }, JsonRequestBehavior.AllowGet);
                        }
                    }
                    else
                    {
                        result = Json(new
                        {
                            Result = false,
                            Description = "Ошибка выполнения задания"
                        }, JsonRequestBehavior.AllowGet);
                    }
                }
            }
            else
            {
                result = Json(new
                {
                    Result = false,
                    Description = "Серия не задана"
                }, JsonRequestBehavior.AllowGet);
            }
            return result;
        }

        /// <summary>
        /// Checks whether a scanned packet may go into the case and, if so, returns it as a child
        /// row; neither the packet nor the case is changed here. The checks run in order: the
        /// serial must exist, the status must be in goodStatuses, and the batch must match. A
        /// packet failing several checks gets the message of the first one.
        /// </summary>
        public ActionResult AddPacket(CaseDTO caseDto, string serial)
        {
            ActionResult result = null;
            // Printed is the only accepted status. A packet already Aggregated, for example, is
            // refused with a message naming that status.
            List<int> goodStatuses = new List<int>()
            {
                (int)PackageStatus.eStatus.Printed,
            };
            SnDTO sn = GetSnBySerial(serial);
            if (sn != null)
            {
                if (goodStatuses.Contains((int)sn.status))
                {
                    // The packet's batch_id must equal the case's. A Printed packet from another
                    // batch gets the other-series message.
                    if (sn.batch_id == caseDto.batch_id)
                    {
                        // Item is built by the SnDTO-to-ChildViewModel map, so the row always
                        // shows type Packet and a child count of 0.
                        result = Json(new
                        {
                            Result = true,
                            Item = mapper.Map<ChildViewModel>(sn),
                            Description = String.Format("{0} № {1} добавлена", PackageType.Description(PackageType.eType.Packet), serial),
                        }, JsonRequestBehavior.AllowGet);
                    }
                    else
                    {
                        result = Json(new
                        {
                            Result = false,
                            Description = String.Format("{0} № {1} из другой серии",
                                PackageType.Description(PackageType.eType.Packet), serial),
                        }, JsonRequestBehavior.AllowGet);
                    }
                }
                else
                {
                    result = Json(new
                    {
                        Result = false,
                        Description = String.Format("{0} № {1} имеет неподходящий статус '{2}'",
                            PackageType.Description(PackageType.eType.Packet), serial, PackageStatus.Description((int)sn.status)),
                    }, JsonRequestBehavior.AllowGet);
                }
            }
            else
            {
                result = Json(new
                {
                    Result = false,
                    Description = String.Format("{0} № {1} не найдена",
                        PackageType.Description(PackageType.eType.Packet), serial),
                }, JsonRequestBehavior.AllowGet);
            }
            return result;
        }

        /// <summary>
        /// Wrapper counterpart of AddPacket, with the same three checks in the same order: the
        /// serial must exist, the status must be Printed, and the batch_id must match the case's.
        /// No record is changed.
        /// </summary>
        public ActionResult AddWrapper(CaseDTO caseDto, string serial)
        {
            ActionResult result = null;
            List<int> goodStatuses = new List<int>()
            {
                (int)PackageStatus.eStatus.Printed,
            };
            WrapperDTO wrapper = GetWrapperBySerial(serial);
            if (wrapper != null)
            {
                if (goodStatuses.Contains((int)wrapper.status))
                {
                    if (wrapper.batch_id == caseDto.batch_id)
                    {
                        // Item comes from the WrapperDTO-to-ChildViewModel map, so the row shows
                        // type Wrapper and a child count of 0.
                        result = Json(new
                        {
                            Result = true,
                            Item = mapper.Map<ChildViewModel>(wrapper),
                            Description = String.Format("{0} № {1} добавлена", PackageType.Description(PackageType.eType.Wrapper), serial),
                        }, JsonRequestBehavior.AllowGet);
                    }
                    else
                    {
                        result = Json(new
                        {
                            Result = false,
                            Description = String.Format("{0} № {1} из другой серии",
                                PackageType.Description(PackageType.eType.Wrapper), serial),
                        }, JsonRequestBehavior.AllowGet);
                    }
                }
                else
                {
                    result = Json(new
                    {
                        Result = false,
                        Description = String.Format("{0} № {1} имеет неподходящий статус '{2}'",
                            PackageType.Description(PackageType.eType.Wrapper), serial, PackageStatus.Description((int)wrapper.status)),
                    }, JsonRequestBehavior.AllowGet);
                }
            }
            else
            {
                result = Json(new
                {
                    Result = false,
                    Description = String.Format("{0} № {1} не найдена",
                        PackageType.Description(PackageType.eType.Wrapper), serial),
                }, JsonRequestBehavior.AllowGet);
            }
            return result;
        }

        /// <summary>
        /// Dispatches on the case's child_type: 0 goes to AddPacket and 1 to AddWrapper. A null id,
        /// an unknown case, an empty serial or any other child_type (null included) leaves result
        /// null, which produces an empty response rather than a message.
        /// </summary>
        public ActionResult AddChildAjax(int? id, string serial)
        {
            ActionResult result = null;
            if (id != null)
            {
                CaseDTO caseDto = GetCaseByID(id);
                if ((caseDto != null) && (!String.IsNullOrEmpty(serial)))
                {
                    if (caseDto.child_type == 0)
                    {
                        result = AddPacket(caseDto, serial);
                    }
                    else if (caseDto.child_type == 1)
                    {
                        result = AddWrapper(caseDto, serial);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Takes one packet out of the case. The packet goes back to productionControlled with no
        /// parent, and the case count goes down by one. When the count reaches zero or below, it is
        /// set to 0 and the case becomes Empty. Example: a case with 1 packet goes to 0 and Empty.
        /// A packet that is not in this case, or no longer there, is refused.
        /// </summary>
        public ActionResult RetrievePackage(CaseDTO parent, int? id)
        {
            ActionResult result;
            SnDTO dto = GetSnByID(id);
            // All three conditions must hold. parent_type must be Case, so a packet whose
            // parent_id equals this case's id under another parent type gets the same refusal as a
            // missing packet.
            if (dto != null && dto.parent_id == parent.id && dto.parent_type == (byte)PackageType.eType.Case)
            {
                dto.status = (byte)PackageStatus.eStatus.Printed;
                dto.parent_id = null;
                dto.parent_type = null;
                parent.child_amount--;
                // The pallet is touched only when this removal empties the case. UpdateParent
                // lowers the pallet's count in that branch, and a case that still holds packets
                // leaves its pallet unchanged.
                if (parent.child_amount <= 0)
                {
                    parent.child_amount = 0;
                    parent.status = (byte)PackageStatus.eStatus.Empty;
                    UpdateParent(parent);
                }
                // The reply carries the removed packet's serial and the case as mapped after the
                // count and status changes above.
                result = Json(new
                {
                    Result = true,
                    Serial = dto.serial,
                    Case = mapper.Map<CaseViewModel>(parent),
                }, JsonRequestBehavior.AllowGet);
            }
            else
            {
                result = Json(new
                {
                    Result = false,
                    Description = "Упаковка не задана"
                }, JsonRequestBehavior.AllowGet);
            }
            return result;
        }

        /// <summary>
        /// Same as RetrievePackage for wrappers. Wrappers have no parent_type, so only parent_id is
        /// checked and cleared.
        /// </summary>
        public ActionResult RetrieveWrapper(CaseDTO parent, int? id)
        {
            ActionResult result;
            WrapperDTO dto = GetWrapperByID(id);
            if (dto != null && dto.parent_id == parent.id)
            {
                dto.status = (byte)PackageStatus.eStatus.Printed;
                dto.parent_id = null;
                parent.child_amount--;
                // Same rule as for packets: at zero or below, the count is set to 0, the case
                // becomes Empty, and only then is the pallet's count lowered.
                if (parent.child_amount <= 0)
                {
                    parent.child_amount = 0;
                    parent.status = (byte)PackageStatus.eStatus.Empty;
                    UpdateParent(parent);
                }
                // As with packets, the reply carries the wrapper's serial and the case after its
                // count and status changes.
                result = Json(new
                {
                    Result = true,
                    Serial = dto.serial,
                    Case = mapper.Map<CaseViewModel>(parent),
                }, JsonRequestBehavior.AllowGet);
            }
            else
            {
                result = Json(new
                {
                    Result = false,
                    Description = "Бандероль не задана"
                }, JsonRequestBehavior.AllowGet);
            }
            return result;
        }

        /// <summary>
        /// Lowers by one the child_amount of the pallet the given case sits on, clamped at 0, and
        /// marks the pallet Empty when it reaches 0. Example: 3 goes to 2 and keeps its status; 1
        /// goes to 0 and becomes Empty; 0 goes to -1, is set back to 0, and is marked Empty. The
        /// pallet is found through child.parent_id, so callers call this before clearing that id.
        /// </summary>
        private void UpdateParent(CaseDTO child)
        {
            PalletDTO parent = GetPalletByID(child.parent_id);
            if (parent != null)
            {
                parent.child_amount--;
                if (parent.child_amount < 0)
                {
                    parent.child_amount = 0;
                }
                if (parent.child_amount == 0)
                {
                    parent.status = (byte)PackageStatus.eStatus.Empty;
                }
            }
        }

        /// <summary>
        /// Takes a case off its pallet: the pallet's count goes down first, then the case loses
        /// parent_id and returns to Printed, and the reply carries the mapped case. A found case
        /// without a parent leaves result null, which gives an empty response.
        /// </summary>
        public ActionResult RetrieveAjax(int? id)
        {
            ActionResult result = null;

            if (id != null)
            {
                CaseDTO caseDto = GetCaseByID(id);
                if (caseDto != null)
                {
                    if (caseDto.parent_id != null)
                    {
                        // This call must come before parent_id is cleared on the next line,
                        // because UpdateParent finds the pallet through that id.
                        UpdateParent(caseDto);
                        caseDto.parent_id = null;
                        caseDto.status = (byte)PackageStatus.eStatus.Printed;
                        result = Json(new
                        {
                            Result = true,
                            Description = "Гофрокороб извлечен",
                            Case = mapper.Map<CaseViewModel>(caseDto),
                        }, JsonRequestBehavior.AllowGet);
                    }
                }
                else
                {
                    result = Json(new
                    {
                        Result = false,
                        Description = "Гофрокороб не найден"
                    }, JsonRequestBehavior.AllowGet);
                }
            }
            else
            {
                result = Json(new
                {
                    Result = false,
                    Description = "Номер гофрокороба не задан"
                }, JsonRequestBehavior.AllowGet);
            }
            return result;
        }

        /// <summary>
        /// Dispatches a child removal on the case's child_type, passing the loaded case and
        /// child_id: 0 goes to RetrievePackage and 1 to RetrieveWrapper. A null id or an unknown
        /// case gets a message. A found case with any other child_type leaves result null.
        /// </summary>
        public ActionResult RetrieveChildAjax(int? id, int? child_id)
        {
            ActionResult result = null;
            if (id != null)
            {
                CaseDTO caseDto = GetCaseByID(id);
                if (caseDto != null)
                {
                    if (caseDto.child_type == 0)
                    {
                        result = RetrievePackage(caseDto, child_id);
                    } else if (caseDto.child_type == 1)
                    {
                        result = RetrieveWrapper(caseDto, child_id);
                    }
                }
                else
                {
                    result = Json(new
                    {
                        Result = false,
                        Description = "Вложение не найдено"
                    }, JsonRequestBehavior.AllowGet);
                }
            }
            else
            {
                result = Json(new
                {
                    Result = false,
                    Description = "Идентификатор вложения не задан"
                }, JsonRequestBehavior.AllowGet);
            }
            return result;
        }

        /// <summary>
        /// Builds child-table rows for packets whose parent_id is this case and whose parent_type
        /// is Case. Each row holds the id, the packet type description, the serial, a child count
        /// of "0", the status text and the status color, the same columns GetWrappersForCase
        /// produces.
        /// </summary>
        public ActionResult GetPacketsForCase(CaseDTO dto)
        {
            long count;
            List<SnDTO> data = GetSnsByFilter(new SnFilterDTO() { parent_id = dto.id, parent_type = (byte)PackageType.eType.Case }, out count);
            IEnumerable<string[]> result = data.Select(c => new string[]{
                c.id.ToString(),
                PackageType.Description(PackageType.eType.Packet),
                c.serial,
                0.ToString(),
                PackageStatus.Description((int)c.status),
                PackageStatus.TableColor((int)c.status),
            });
            return Json(new
            {
                Result = true,
                Data = result,
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Wrappers are found by parent id alone. The fourth column is each wrapper's own
        /// child_amount, unlike packet rows, where it is always "0".
        /// </summary>
        public ActionResult GetWrappersForCase(CaseDTO dto)
        {
            IEnumerable<string[]> result = GetWrappersByParrentID(dto.id).Select(c => new string[]{
                c.id.ToString(),
                PackageType.Description(PackageType.eType.Wrapper),
                c.serial,
                c.child_amount.ToString(),
                PackageStatus.Description((int)c.status),
                PackageStatus.TableColor((int)c.status),
            });
            return Json(new
            {
                Result = true,
                Data = result,
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The stored child_type, cast to PackageType.eType, picks the row builder, and only Packet
        /// and Wrapper produce data. A found case with another type, or an id with no case, leaves
        /// result null and gives an empty response; only a null id gets a message.
        /// </summary>
        public ActionResult GetChildListAjax(int? id)
        {
            ActionResult result = null;
            if (id != null)
            {
                CaseDTO dto = GetCaseByID(id);
                if (dto != null)
                {
                    switch ((PackageType.eType)dto.child_type)
                    {
                        case PackageType.eType.Packet:
                            result = GetPacketsForCase(dto);
                            break;
                        case PackageType.eType.Wrapper:
                            result = GetWrappersForCase(dto);
                            break;
                    }
                }
            }
            else
            {
                result = Json(new
                {
                    Result = false,
                    Description = "Гофрокороб не задан"
                }, JsonRequestBehavior.AllowGet);
            }
            return result;
        }

        /// <summary>
        /// Detaches one child from the parent that holds it and returns it to Printed, the status
        /// Pack and Repack require before they attach a child again. Packets also clear
        /// parent_type. A DTO of any other type is left as it is.
        /// </summary>
        private void ResetParent(AbstractDTO dto)
        {
            if (dto is SnDTO)
            {
                (dto as SnDTO).parent_id = null;
                (dto as SnDTO).parent_type = null;
                (dto as SnDTO).status = (byte)PackageStatus.eStatus.Printed;
            }
            else if (dto is WrapperDTO)
            {
                (dto as WrapperDTO).parent_id = null;
                (dto as WrapperDTO).status = (byte)PackageStatus.eStatus.Printed;
            }                                         
        }

        /// <summary>
        /// The id and case checks run only when CheckUser returns true. Otherwise the action
        /// returns the result CheckUser set, with HttpNotFound() passed as its fallback.
        /// </summary>
        public ActionResult UnpackAjax(int? id)
        {
            ActionResult result;
            if (CheckUser(out result, HttpNotFound()))
            {
                CheckLicense();
                if (id != null)
                {
                    CaseDTO dto = GetCaseByID(id);
                    if (dto != null)
                    {
                        result = Json(new
                        {
                            Result = false,
                            Description = "Not implemented"
                        }, JsonRequestBehavior.AllowGet);
                    }
                    else
                    {
                        result = Json(new
                        {
                            Result = false,
                            Description = String.Format("{0} не найден", PackageType.Description(PackageType.eType.Case))
                        }, JsonRequestBehavior.AllowGet);
                    }
                }
                else
                {
                    result = Json(new
                    {
                        Result = false,
                        Description = "Не задан идентификатор"
                    }, JsonRequestBehavior.AllowGet);
                }
            }
            return result;
        }

        public ActionResult SaveAjax(int? id,int? status, int? child_type, List<int> addedItems, List<int> removedItems)
        {
            ActionResult result = null;
            if (id == null)
            {
                result = Json(new
                {
                    Result = false,
                    Description = "Идентификатор не задан"
                }, JsonRequestBehavior.AllowGet);
            }
            return result;
        }

        /// <summary>
        /// Attaches one packet or wrapper: the child gets this case's id and Aggregated status, the
        /// case's child_type is set to the child's kind, and child_amount grows by one per call.
        /// Using dynamic lets one method write parent_id and status on both DTO types, and
        /// parent_type is set only on the packet path. Status filtering is left to the callers,
        /// which pass only Printed children.
        /// </summary>
        private void AddChild(CaseDTO parent, dynamic child)
        {
            child.parent_id = parent.id;
            child.status = (byte)PackageStatus.eStatus.Aggregated;
            if (child is SnDTO)
            {
                child.parent_type = (int)PackageType.eType.Case;
                parent.child_type = (int)PackageType.eType.Packet;
            }
            else if (child is WrapperDTO)
            {
                parent.child_type = (int)PackageType.eType.Wrapper;
            }
            parent.child_amount++;
        }

        /// <summary>
        /// Reverses AddChild for one child, keeps child_amount at 0 or above, and marks the case
        /// Empty at 0. Example: removing 3 Aggregated children from a case holding 2 takes the
        /// count to 1, then 0, then -1, which is clamped to 0, and the case is Empty.
        /// </summary>
        private void RemoveChild(CaseDTO parent, dynamic child)
        {
            child.parent_id = null;
            child.status = (byte)PackageStatus.eStatus.Printed;
            if (child is SnDTO)
            {
                child.parent_type = null;
            }
            parent.child_amount--;
            if (parent.child_amount < 0)
            {
                parent.child_amount = 0;
            }
            if (parent.child_amount == 0)
            {
                parent.status = (byte)PackageStatus.eStatus.Empty;
            }
        }

        /// <summary>
        /// Applies a list of additions and then a list of removals to one case. Additions take only
        /// children in Printed status and removals only those in Aggregated status, and others in
        /// the lists are skipped without a message. Both passes look the ids up in the packet or
        /// wrapper table according to the case's current child_type. A case whose child_type is
        /// neither is left unchanged but still reported as repacked.
        /// </summary>
        public ActionResult Repack(int? id, List<int> addedItems, List<int> removedItems)
        {
            CaseDTO @case = GetCaseByID(id);
            ActionResult result;
            if (@case != null)
            {
                #region add
                // A null or empty list skips the whole addition pass, including the status change
                // below.
                if (addedItems != null && addedItems.Count > 0)
                {
                    if (@case.child_type == (int)PackageType.eType.Packet)
                    {
                        // ToList materializes the filtered sequence so that List.ForEach can run
                        // AddChild on each packet.
                        GetSnsByIDs(addedItems).Where(x => x.status == (byte)PackageStatus.eStatus.Printed).ToList().ForEach(x =>
                        {
                            AddChild(@case, x);
                        });
                        // A case that was Empty and now holds children becomes Printed. Example:
                        // an Empty case with 0 children that is given 3 Printed packets ends with
                        // child_amount 3 and status Printed; given only Aggregated packets, it
                        // keeps 0 and stays Empty.
                        if ((@case.status == (int)PackageStatus.eStatus.Empty) && (@case.child_amount > 0))
                        { 
                            @case.status = (int)PackageStatus.eStatus.Printed;
                        }
                    }
                    else if (@case.child_type == (int)PackageType.eType.Wrapper)
                    {
                        // Same addition pass for wrappers, again limited to those in Printed
                        // status.
                        GetWrapperByIDs(addedItems).Where(x => x.status == (byte)PackageStatus.eStatus.Printed).ToList().ForEach(x =>
                        {
                            AddChild(@case, x);
                        });
                        if ((@case.status == (int)PackageStatus.eStatus.Empty) && (@case.child_amount > 0))
                        {
                            @case.status = (int)PackageStatus.eStatus.Printed;
                        }
                    }
                }
                #endregion
                #region remove
                if (removedItems != null && removedItems.Count > 0)
                {
                    if (@case.child_type == (int)PackageType.eType.Packet)
                    {
                        // Only children in Aggregated status are removed. RemoveChild lowers the
                        // count and can mark the case Empty along the way.
                        GetSnsByIDs(removedItems).Where(x => x.status == (byte)PackageStatus.eStatus.Aggregated).ToList().ForEach(x =>
                        {
                            RemoveChild(@case, x);
                        });
                        // This also marks a case Empty when none of the listed items passed the
                        // filter and its count was already 0.
                        if (@case.child_amount == 0)
                        { 
                            @case.status = (int)PackageStatus.eStatus.Empty;
                        }
                    }
                    else if (@case.child_type == (int)PackageType.eType.Wrapper)
                    {
                        GetWrapperByIDs(removedItems).Where(x => x.status == (byte)PackageStatus.eStatus.Aggregated).ToList().ForEach(x =>
                        {
                            RemoveChild(@case, x);
                        });
                        if (@case.child_amount == 0)
                        { 
                            @case.status = (int)PackageStatus.eStatus.Empty;
                        }
                    }
                }
                #endregion
                // The reply wraps the case as mapped after both passes, with a message naming the
                // case serial.
                result = Json(new WebResult()
                {
                    Result = true,
                    Item = mapper.Map<CaseViewModel>(@case),
                    Description = String.Format("{0} № {1} переупакована", PackageType.Description(PackageType.eType.Case), @case.serial)
                }, JsonRequestBehavior.AllowGet);
            }
            else
            {
                result = Json(new WebResult()
                {
                    Result = false,
                    Description = String.Format("{0} не найден", PackageType.Description(PackageType.eType.Case))
                }, JsonRequestBehavior.AllowGet);
            }

            return result;
        }

        /// <summary>
        /// Runs only the addition pass of Repack: Printed children of the case's current child_type
        /// are attached through AddChild, and an Empty case that gains children becomes Printed.
        /// Ids in other statuses are skipped without a message, and the reply is a success whenever
        /// the case exists.
        /// </summary>
        public ActionResult Pack(int? id, List<int> addedItems)
        {
            CaseDTO @case = GetCaseByID(id);
            ActionResult result;
            if (@case != null)
            {
                #region add
                if (addedItems != null && addedItems.Count > 0)
                {
                    if (@case.child_type == (int)PackageType.eType.Packet)
                    {
                        GetSnsByIDs(addedItems).Where(x => x.status == (byte)PackageStatus.eStatus.Printed).ToList().ForEach(x =>
                        {
                            AddChild(@case, x);
                        });
                        if ((@case.status == (int)PackageStatus.eStatus.Empty) && (@case.child_amount > 0))
                        { 
                            @case.status = (int)PackageStatus.eStatus.Printed;
                        }
                    }
                    else if (@case.child_type == (int)PackageType.eType.Wrapper)
                    {
                        GetWrapperByIDs(addedItems).Where(x => x.status == (byte)PackageStatus.eStatus.Printed).ToList().ForEach(x =>
                        {
                            AddChild(@case, x);
                        });
                        if ((@case.status == (int)PackageStatus.eStatus.Empty) && (@case.child_amount > 0))
                        { 
                            @case.status = (int)PackageStatus.eStatus.Printed;
                        }
                    }
                }
                #endregion
                result = Json(new WebResult()
                {
                    Result = true,
                    Item = mapper.Map<CaseViewModel>(@case),
                    Description = String.Format("Ручная агрегация {0} № {1}", PackageType.Description(PackageType.eType.Case), @case.serial)
                }, JsonRequestBehavior.AllowGet);
            }
            else
            {
                result = Json(new WebResult()
                {
                    Result = false,
                    Description = String.Format("{0} не найден", PackageType.Description(PackageType.eType.Case))
                }, JsonRequestBehavior.AllowGet);
            }

            return result;
        }

        /// <summary>
        /// Before the case is deleted, its order's case_ok count, while the order is there, goes
        /// down by one and is kept at 0 or above. The default reply is the failure message, which
        /// is used when there is no id or no case.
        /// </summary>
        public ActionResult DeleteAjax(int? id)
        {
            JsonResult result = Json(new
            {
                Result = false,
                Description = "Ошибка удаления"
            }, JsonRequestBehavior.AllowGet);
            if (id != null)
            {
                CaseDTO dto = GetCaseByID(id);
                if (dto != null)
                {
                    ProductionDTO batch = GetProductionByID(dto.production_id);
                    if (batch != null)
                    {
                        batch.case_ok -= 1;
                        if (batch.case_ok < 0)
                        {
                            batch.case_ok = 0;
                        }
                    }
                    // The success reply is sent once DeleteCases returns, whether or not a
                    // production record was found above.
                    DeleteCases((int)id);
                    result = Json(new
                    {
                        Result = true
                    }, JsonRequestBehavior.AllowGet);
                }
            }
            return result;
        }

        /// <summary>
        /// Looks a case up by serial and unpacks it, returning the outcome and a message through
        /// out values. dto stays null when the serial is empty or unknown; otherwise it holds the
        /// case with whatever changes Unpack made.
        /// </summary>
        public bool UnpackCase(string serial, out CaseDTO dto, out string description)
        {
            dto = null;
            description = "";
            bool result;
            if (!String.IsNullOrEmpty(serial))
            {
                dto = GetCaseBySerial(serial);
                if (dto != null)
                {
                    result = Unpack(dto, out description);
                }
                else
                {
                    result = false;
                    description = String.Format("{0} не найден", PackageType.Description(PackageType.eType.Case));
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
        /// Only an Aggregated or Printed case can be unpacked; other statuses return false with a
        /// message naming the status. Unpacking resets each child to Printed with no parent and
        /// leaves the case Empty with child_amount 0. If the case sat on a pallet, that pallet's
        /// count is lowered before parent_id is cleared.
        /// </summary>
        private bool Unpack(CaseDTO dto, out string description)
        {
            bool result = true;
            description = "";
            if ((dto.status == (int)PackageStatus.eStatus.Aggregated) ||
                (dto.status == (int)PackageStatus.eStatus.Printed))
            {
                // Children are looked up only when the stored child_amount is above 0. With 0
                // stored, the case is still set Empty and the loop over children is skipped.
                if (dto.child_amount > 0)
                {
                    // Wrappers are found by parent id, and packets by parent id together with
                    // parent_type Case, matching how RetrievePackage identifies a case's packets.
                    if (dto.child_type == (int)PackageType.eType.Wrapper)
                    {
                        GetWrapperByParrentID(dto.id).ForEach(x => ResetParent(x));
                    }
                    else if (dto.child_type == (int)PackageType.eType.Packet)
                    {
                        long count;
                        GetSnsByFilter(new SnFilterDTO() { parent_id = dto.id, parent_type = (byte)PackageType.eType.Case }, out count).ForEach(x => ResetParent(x));
                    }
                }
                dto.child_amount = 0;
                dto.status = (byte)PackageStatus.eStatus.Empty;
                description = String.Format("Распаковка: {0} № {1}",
                    PackageType.Description(PackageType.eType.Case), dto.serial);
                // Example: a Printed case with 5 packets on a pallet holding 2 cases ends Empty
                // with 0 children, its packets become Printed with no parent, and the pallet holds
                // 1 and keeps its status.
                if (dto.parent_id != null)
                {
                    UpdateParent(dto);
                    dto.parent_id = null;
                }
            }
            else
            {
                result = false;
                description = String.Format("{0} № {1} в статусе '{2}' не может быть распакован",
                    PackageType.Description(PackageType.eType.Case), dto.serial, PackageStatus.Description((int)dto.status));
            }
            return result;
        }

        /// <summary>
        /// Sort column positions as compared with param.order in PrepareFilter: Date 0, Batch 1,
        /// Serial 2, ChildAmount 3, Status 4. They line up with the first five fields of each row
        /// GetListAjax builds, so reordering either one changes which sort flag a column index
        /// selects.
        /// </summary>
        private enum eColumns
        {
            Date,
            Batch,
            Serial,
            ChildAmount,
            Status
        };

        /// <summary>
        /// Opens the Index view with a BatchViewModel holding the batch id and serial, instead of
        /// the plain Index page. A null id or an unknown batch returns the result CheckUser set.
        /// </summary>
        [HttpGet]
        public ActionResult Batch(int? id)
        {
            ActionResult result;
            if (CheckUser(out result, HttpNotFound()))
            {
                CheckLicense();
                PopulatePackageStatusList();
                PopulateOperationList();
                if (id != null)
                {
                    BatchDTO batch = GetBatchByID(id);
                    if (batch != null)
                    {
                        result = View("Index", new BatchViewModel()
                        {
                            batch_id = batch.batch_id,
                            batch_serial = batch.batch_serial,
                        });
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Builds the detail page for one case. The child list goes into ViewBag first. The mapped
        /// model is then completed with the company code, level 2, a barcode image from the model's
        /// text form, the child count and type, the links, and product_tnved from settings. A null
        /// id or an unknown case returns the result CheckUser set.
        /// </summary>
        [HttpGet]
        public ActionResult View(int? id)
        {
            ActionResult result;
            if (CheckUser(out result, HttpNotFound()))
            {
                CheckLicense();
                PopulateOperationList();
                if (id != null)
                {
                    CaseDTO dto = GetCaseByID(id);
                    if (dto != null)
                    {
                        // PopulateChildList stores the children in ViewBag.ChildList and returns
                        // how many it found and of which type.
                        ChildListTuple childListCounter = PopulateChildList(id);
                        CaseViewModel model = mapper.Map<CaseDTO, CaseViewModel>(dto);
                        model.company_code = settingsDto.company_id;
                        model.level = 2;
                        model.image = BarCodeHelper.GetBarCode(model.ToString());
                        // The shown count is the number of children actually found, not the
                        // child_amount stored on the case.
                        model.child_amount = childListCounter.Count;
                        // A stored child_type wins. When it is null, the type detected by
                        // PopulateChildList is used, which is Unknown if the case holds no
                        // children at all.
                        model.child_type = dto.child_type.HasValue ? dto.child_type.Value : (byte)(int)childListCounter.ChildType.Value;
                        LoadLinkedTables(dto, model);
                        model.product_tnved = settingsDto.tnved;
                        result = View(model);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns product fields and the case serial, with child_amount taken from the packet
        /// filter's count rather than from the count stored on the case. A null id or an unknown
        /// case leaves result null.
        /// </summary>
        public ActionResult GetCaseDetailsAjax(int? id)
        {
            ActionResult result = null;
            if (id != null)
            {
                CaseDTO dto = GetCaseByID(id);
                if (dto != null)
                {
                    long countChildPackets;
                    List<SnDTO> data = GetSnsByFilter(new SnFilterDTO() { parent_id = id, parent_type = (byte)PackageType.eType.Case }, out countChildPackets);
                    result = Json(new
                    {
                        product_name = dto.product_name,
                        product_gtin = dto.product_gtin,
                        child_amount = countChildPackets,
                        code = dto.serial,
                    }, JsonRequestBehavior.AllowGet);
                }
            }
            return result;
        }

        [HttpGet]
        public ActionResult GetItemBySerialAjax(string serial)
        {
            ActionResult result = null;
            // The lookup result is wrapped in a one-item list, so Count is always 1 and the null
            // check on that item decides the reply: the case id for a match, an empty response
            // otherwise.
            List<CaseDTO> @case = new List<CaseDTO>() { GetCaseBySerial(serial) };
            if (@case.Count > 0)
            {
                CaseDTO @case_ = @case[0];
                if (@case_ != null)
                {
                    result = Json(new
                    {
                        Id = @case_.id
                    }, JsonRequestBehavior.AllowGet);
                }
            }
            return result;
        }

        // id - родительской единицы
        public ActionResult GetIternalItemsListAjax(TableParams param, int? id)
        {
            long count;
            // Pages this case's packets with param.start and param.length. The count from the
            // filter is sent below as both recordsTotal and recordsFiltered.
            List<SnDTO> result = GetSnsByFilter(new SnFilterDTO() { parent_id = id, parent_type = (byte)PackageType.eType.Case }, out count, param.start, param.length);
            // Row columns: the date as yyyy-MM-dd HH:mm:ss, the batch serial, the serial, the
            // status text, the GTIN, and the packet id last.
            IEnumerable<string[]> data = result.Select(c => new string[] {
                c.date.ToString("yyyy-MM-dd HH:mm:ss"),
                c.batch_serial,
                c.serial,
                PackageStatus.Description((int)c.status),
                c.product_gtin,
                c.id.ToString()});            
            // draw is echoed from the request so the client table can match this reply to the
            // request that asked for it.
            return Json(new
            {
                draw = param.draw,
                recordsTotal = count,
                recordsFiltered = count,
                data = data
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Shortcut for GetListAjax with only the batch and the Printed status set; every other
        /// filter is null.
        /// </summary>
        public ActionResult GetPrintedOnlyAjax(TableParams param, int? batch_id)
        {
            return GetListAjax(param, batch_id, null, null, (int)PackageStatus.eStatus.Printed, null, null, null);
        }

        public ActionResult GetListAjax(TableParams param, int?  batch_id, string batch_serial, string sn, int? status, string filter_date, string product_gtin, string product_name)
        {
            // recordsTotal comes from GetCasesCount, which takes no filter, while recordsFiltered
            // is the count returned by the filtered query.
            long recordsTotal = GetCasesCount();
            long recordsFiltered;
            // Rows hold the creation date as dd.MM.yyyy HH:mm:ss, the batch serial, the serial,
            // the child count, the status text, the status color and the id, with the first five
            // in eColumns order.
            IEnumerable<string[]> data = GetCasesByFilter(PrepareFilter(param, batch_id, batch_serial, sn, status, filter_date, product_gtin, product_name), out recordsFiltered, param.start, param.length).Select(c => new string[] {
                        c.create_date.ToString("dd.MM.yyyy HH:mm:ss"),
                        c.batch_serial,
                        c.serial,
                        c.child_amount.ToString(),
                        PackageStatus.Description((int)c.status),
                        PackageStatus.TableColor((int)c.status),
                        c.id.ToString()});
            return Json(new
            {
                draw = param.draw,
                recordsTotal = recordsTotal,
                recordsFiltered = recordsFiltered,
                data = data
            }, JsonRequestBehavior.AllowGet);
        }        

        /// <summary>
        /// Copies the query filters into a CaseFilterDTO with get_all_if_not_filtered set, then
        /// applies the sort from the first entry of param.order only. Each known column index sets
        /// one sort flag, and direction_asc is true only for a dir of "asc" in any letter case.
        /// Example: column 3 with dir "DESC" sets sort_by_child_amount and direction_asc false;
        /// column 7 sets no flag but still sets the direction.
        /// </summary>
        private static CaseFilterDTO PrepareFilter(TableParams param, int? batch_id, string batch_serial, string sn, 
            int? status, string filter_date, string product_gtin, string product_name)
        {
            CaseFilterDTO filter_ = new CaseFilterDTO()
            {
                get_all_if_not_filtered = true,
                batch_id = batch_id,
                batch_serial = batch_serial,
                serial = sn,
                date = filter_date,
                product_gtin = product_gtin,
                product_name = product_name,
                status = status,
            };
            // With no order entries, FirstOrDefault gives null, and neither a sort flag nor a
            // direction is set.
            TableColumnOrder colOrder = param.order.FirstOrDefault();
            if (colOrder != null)
            {
                if (colOrder.column == (int)eColumns.Date)
                {
                    filter_.sort_by_date = true;
                }
                else if (colOrder.column == (int)eColumns.Batch)
                {
                    filter_.sort_by_batch = true;
                }
                else if (colOrder.column == (int)eColumns.Serial)
                {
                    filter_.sort_by_serial = true;
                }
                else if (colOrder.column == (int)eColumns.Status)
                {
                    filter_.sort_by_status = true;
                }
                else if (colOrder.column == (int)eColumns.ChildAmount)
                {
                    filter_.sort_by_child_amount = true;
                }
                filter_.direction_asc = colOrder.dir.ToLower() == "asc";
            }
            return filter_;
        }

        // id - упаковки
        private ChildListTuple PopulateChildList(int? id)
        {
            // Starts as no children of Unknown type. View receives this for a null id or for a
            // case with neither packets nor wrappers.
            ChildListTuple result = new ChildListTuple()
            {
                Count = 0,
                ChildType = PackageType.eType.Unknown,
            };
            if (id != null)
            {
                long count;
                // Packets are searched first, and wrappers only when no packet is found, so a case
                // is reported as holding one kind of child, never both.
                List<SnDTO> child_sns = GetSnsByFilter(new SnFilterDTO() { parent_id = (int)id, parent_type = (byte)PackageType.eType.Case }, out count);
                if (child_sns != null && child_sns.Count > 0)
                {
                    result.Count = child_sns.Count;
                    result.ChildType = PackageType.eType.Packet;
                    // ViewBag.ChildList is set only when children are found. It holds either
                    // SnViewModel items or WrapperViewModel items, or it is not set at all.
                    ViewBag.ChildList = mapper.Map<List<SnViewModel>>(child_sns);
                }
                else
                {
                    List<WrapperDTO> child_sets = GetWrapperByParrentID((int)id);
                    if (child_sets != null && child_sets.Count > 0)
                    {
                        result.Count = child_sets.Count;
                        result.ChildType = PackageType.eType.Wrapper;
                        ViewBag.ChildList = mapper.Map<List<WrapperViewModel>>(child_sets);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns a label for one case as a JSON string: the mapped label model with the company
        /// code, level 2, and a base64 PNG of a Data Matrix barcode encoding the model's text form.
        /// The image is disposed in finally whether or not encoding succeeded.
        /// </summary>
        [HttpGet]
        public ActionResult GetItemAjax(int id)
        {
            string json = string.Empty;
            CaseDTO caseDTO = GetCaseByID(id);
            if (caseDTO != null)
            {
                CaseLabelViewModel @case = mapper.Map<CaseDTO, CaseLabelViewModel>(caseDTO);
                @case.company_code = settingsDto.company_id;
                @case.level = 2;

                Image image = null;
                // image
                try
                {
                    // BarcodeLib settings: the label text is drawn centered under the symbol, with
                    // a bar width of 1 and an image height of 110.
                    Barcode barcode = new Barcode()
                    {
                        IncludeLabel = true,
                        Alignment = AlignmentPositions.CENTER,
                        LabelPosition = LabelPositions.BOTTOMCENTER,
                        BarWidth = 1,
                        Height = 110,
                    };
                    // Colors are kept as hex without the leading '#', which is added when
                    // ColorTranslator.FromHtml parses them, giving black on white.
                    string strForegroundColor = "000000";
                    string strBackgroundColor = "FFFFFF";
                    image = barcode.Encode(TYPE.DATAMATRIX, @case.ToString(), ColorTranslator.FromHtml("#" + strForegroundColor),
                        ColorTranslator.FromHtml("#" + strBackgroundColor));
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        image.Save(memoryStream, ImageFormat.Png);
                        byte[] byteImage = memoryStream.ToArray();
                        @case.image = Convert.ToBase64String(byteImage, 0, byteImage.Length);
                        // Serialized here with Newtonsoft so that dates come out as yyyy-MM-dd
                        // HH:mm:ss. This happens only after the image has been stored on the
                        // model.
                        json = JsonConvert.SerializeObject(
                                @case,
                                Newtonsoft.Json.Formatting.None,
                                new JsonConverter[] { new IsoDateTimeConverter { DateTimeFormat = "yyyy-MM-dd HH:mm:ss" } }
                            );
                    }
                }
                catch (Exception)
                {

                }
                finally
                {
                    if (image != null)
                    {
                        image.Dispose();
                    }
                }
            }
            // The serialized text is passed to Json, which encodes it again, so the client
            // receives a JSON string to parse a second time. It is empty when the case is missing
            // or when any step in the try block threw, since the catch keeps no error.
            return Json(json, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns the result CheckUser set, with the Index view as its fallback. A passed check
        /// only adds the license check.
        /// </summary>
        public ActionResult GetPrinterSettings()
        {
            ActionResult result;
            if (CheckUser(out result, View("Index")))
            {
                CheckLicense();
            }
            return result;
        }

        /// <summary>
        /// Same access pattern as GetPrinterSettings: the reply is the result CheckUser set, after
        /// the license check when the user passes.
        /// </summary>
        public ActionResult PrintLabelAjax(int? printer_id, int? template_id, int? item_id)
        {
            ActionResult result;
            if (CheckUser(out result, View("Index")))
            {
                CheckLicense();
            }
            return result;
        }
    }
}
