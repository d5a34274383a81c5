using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using System.Web.SessionState;
using System.Xml.Linq;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Logic;
using Solrifen.BLL.Services;
using Solrifen.Common;
using Solrifen.Common.Enums;
using Solrifen.DAL.Repositories;
using Solrifen.Protocol.Logic;
using Solrifen.Protocol.Response;
using Jalrirel.Common.Network;

namespace Solrifen.WEB.Demo.Services
{
    /// <summary>
    /// Base controller. Every static member is shared by all controller instances and all threads
    /// in the process, while the instance members work per request through the MVC Controller base
    /// and its ViewBag, Url and session.
    /// </summary>
    public class BasicController : Controller
    {
        #region Demo

        /// <summary>
        /// Line state reported by GetLineStatus. It stays null until the first order reaches
        /// InProgress, becomes Run at that point, and is set to Idle when the packing loop ends.
        /// After that the Idle value stays until the next order starts.
        /// </summary>
        public static int? LoadedOrderStatus = null;

        /// <summary>
        /// Last production id handed out by CreateProduction. It is incremented under
        /// productionsSyncObj before use, so the first production gets id 1 and ids are never
        /// reused after deletion.
        /// </summary>
        private static int lastID;

        /// <summary>
        /// Last batch id handed out by CreateBatch. It is incremented before use, so the first
        /// batch gets id 1.
        /// </summary>
        private static int lastBatchID;

        /// <summary>
        /// Last serial-number id. CreateSeries increments it under snsSyncObj for each new entry.
        /// </summary>
        private static int lastSnID;

        /// <summary>
        /// Last wrapper id. CreateWrapperSeries increments it under wrappersSyncObj.
        /// </summary>
        private static int lastWrapperID;

        /// <summary>
        /// Last case id. CreateCaseSeries increments it under casesSyncObj.
        /// </summary>
        private static int lastCaseID;

        /// <summary>
        /// Last pallet id. CreatePalletsSeries increments it under palletsSyncObj.
        /// </summary>
        private static int lastPalletID;

        /// <summary>
        /// True while a packing loop is consuming the queues. The packing thread sets it on entry.
        /// It is cleared either by StopProduction or by the loop itself once the serial queue is
        /// empty and nothing more can be packed.
        /// </summary>
        private static bool running;

        /// <summary>
        /// Lock object that guards lineBusy, so the check and the set of the flag happen as one
        /// step.
        /// </summary>
        private static readonly object lineSyncObj = new object();

        /// <summary>
        /// True from the moment an order claims the line until its packing loop has finished its
        /// final bookkeeping. A second order started meanwhile keeps polling once a second until
        /// the flag is cleared.
        /// </summary>
        private static bool lineBusy;

        /// <summary>
        /// Settings used during generation. expiry_date_format is read to choose how the expiry
        /// date is parsed, and gs1_prefix is passed to SSCC18 for every container serial. readonly
        /// fixes only the reference, so the properties of this object can still be changed at run
        /// time.
        /// </summary>
        public static readonly SettingsDTO settingsDto = new SettingsDTO()
        {
            setting_id = 1,
            company_name = "АО «Образец»",
            company_address = "г. Примерск, ул. Примерная, 1",
            company_inn = "0000000000",
            company_id = "00000000000001",
            tnved = "3004",

            sn_prefix = null,
            sn_postfix = null,
            alphabet = (byte) RandomGenerator.eAlphabet.Numbers,
            letters = (byte) RandomGenerator.eLetters.Lower,

            batch_serial_prefix = null,
            batch_serial_length = 6,

            expiry_date_format = 0,
            gs1_prefix = "0000000",

            fias_api_key = null,

            send_completed_pallet_to_erp = false,

            auto_send_additional_sns = false,
            remainder_for_send_additional_sns = 5
        };

        /// <summary>
        /// The single known user. GetUserByLogin and GetUserByID hand out this same instance when
        /// the login or id matches, so changing a returned object changes it for every caller.
        /// </summary>
        public static readonly UserDTO user = new UserDTO
        {
            user_id = 2,
            login = "operator",
            password = "<password>",
            Email = string.Empty,
            first_name = "Иван",
            last_name = "Петров",
            role_id = (int) RoleItem.Roles.Session,
            role_name = "Оператор"
        };

        /// <summary>
        /// Compares the login with plain string equality, which is exact and case-sensitive. When
        /// nothing matches, the result is a freshly constructed UserDTO and never null, so callers
        /// must inspect its fields instead of testing for null.
        /// </summary>
        public static UserDTO GetUserByLogin(string login)
        {
            UserDTO res = new UserDTO();

            if (login == user.login)
            {
                res = user;
            }

            return res;
        }

        /// <summary>
        /// Same lookup as GetUserByLogin but by id. CreateProduction copies fields straight from
        /// the result, which works because an unknown id still yields an empty object rather than
        /// null.
        /// </summary>
        public static UserDTO GetUserByID(int id)
        {
            UserDTO res = new UserDTO();

            if (id == user.user_id)
            {
                res = user;
            }

            return res;
        }

        /// <summary>
        /// The only equipment entry, id 1. GetEquipmentByID and GetAllEquipment both return this
        /// shared instance.
        /// </summary>
        private static readonly EquipmentDTO Equipment = new EquipmentDTO
        {
            active = true,
            equipment_id = 1,
            equipment_type = (byte)2,
            equipment_name = "Equipment",
            ip = "127.0.0.1",
            port = 5633
        };

        /// <summary>
        /// Returns the shared Equipment for id 1 and null for any other id. This differs from the
        /// user lookups, which return an empty object when nothing matches.
        /// </summary>
        public static EquipmentDTO GetEquipmentByID(int id)
        {
            EquipmentDTO res = null;

            if (id == 1)
            {
                res = Equipment;
            }

            return res;
        }

        /// <summary>
        /// Builds a new one-element list on each call, but the element inside it is the shared
        /// Equipment instance.
        /// </summary>
        public static List<EquipmentDTO> GetAllEquipment() { return new List<EquipmentDTO> { Equipment }; }

        /// <summary>
        /// Name of the order currently on the line, or empty when none. It is volatile so that
        /// GetLineStatus and the progress loop in StartProduction see writes made by the packing
        /// thread.
        /// </summary>
        private static volatile string LoadedOrderName = string.Empty;

        /// <summary>
        /// Ignores equipment_id. The response carries name "get-line-status-response", id -1,
        /// return-value "true" and the loaded order name, which is an empty element when no order
        /// is loaded.
        /// </summary>
        public static GetLineStatusResponse GetLineStatus(int equipment_id)
        {
            var xml = new XElement("response",
                    new XAttribute("name", "get-line-status-response"),
                    new XAttribute("id", -1),
                    new XElement("result", new XElement("return-value", "true")),
                    new XElement(new XElement ("loaded-order-name", string.IsNullOrEmpty(LoadedOrderName) ? "" : LoadedOrderName)));

            // The status element is added only once LoadedOrderStatus has been set, so before the
            // first order runs the response has no loaded-order-status at all.
            if (LoadedOrderStatus.HasValue)
            {
                xml.Add(new XElement("loaded-order-status", LoadedOrderStatus));
            }

            // The protocol response types are built from an XDocument, so the root element is
            // placed into a new document first.
            var doc = new XDocument();
            doc.Add(xml);

            var res = new GetLineStatusResponse(doc);

            return res;
        }

        /// <summary>
        /// The order of this list is significant. An article's index selects its entry in
        /// ArticleFieldsList and in AggregationLevelsInfo, so a new article needs entries at the
        /// same index in both arrays or those lookups go out of range.
        /// </summary>
        private static readonly List<Article> Articles = new List<Article>()
        {
            new Article{ Name = "Препарат №1", Flags = "" },
            new Article{ Name = "Препарат №2", Flags = "" }
        };

        /// <summary>
        /// Per-article data fields, listed for each aggregation level id. Index 0 belongs to the
        /// first article and has levels 0, 2 and 3. Index 1 belongs to the second article and adds
        /// level 1.
        /// </summary>
        private static readonly List<ArticleFields>[] ArticleFieldsList = new List<ArticleFields>[]
        {
            new List<ArticleFields>()
            {
                new ArticleFields
                {
                    Level = 0,
                    Elements = new List<Element>()
                    {
                        new Element{ Name = "[10] Batch or Lot Number (X..20)", DisplayName = "Серия(10)" },
                        new Element{ Name = "[01] GTIN (N14)", DisplayName = "GTIN(01)" },
                        new Element{ Name = "[17] Expiration Date (N6)", DisplayName = "Годен до(17)" },
                        new Element{ Name = "[240] Additional Item Identification (X..30)", DisplayName = "Код ТНВЭД(240)" },
                    }
                },
                new ArticleFields
                {
                    Level = 2,
                    Elements = new List<Element>()
                    {
                        new Element{ Name = "[37] Count of Trade Items (N..8)", DisplayName = "Вместимость(37)" },
                    }
                },
                new ArticleFields
                {
                    Level = 3,
                    Elements = new List<Element>()
                    {
                        new Element{ Name = "[37] Count of Trade Items (N..8)", DisplayName = "Вместимость(37)" },
                    }
                },
            },
            new List<ArticleFields>()
            {
                new ArticleFields
                {
                    Level = 0,
                    Elements = new List<Element>()
                    {
                        new Element{ Name = "[10] Batch or Lot Number (X..20)", DisplayName = "Серия(10)" },
                        new Element{ Name = "[01] GTIN (N14)", DisplayName = "GTIN(01)" },
                        new Element{ Name = "[17] Expiration Date (N6)", DisplayName = "Годен до(17)" },
                        new Element{ Name = "[240] Additional Item Identification (X..30)", DisplayName = "Код ТНВЭД(240)" },
                    }
                },
                new ArticleFields
                {
                    Level = 1,
                    Elements = new List<Element>()
                    {
                        new Element{ Name = "[37] Count of Trade Items (N..8)", DisplayName = "Вместимость(37)" },
                    }
                },
                new ArticleFields
                {
                    Level = 2,
                    Elements = new List<Element>()
                    {
                        new Element{ Name = "[37] Count of Trade Items (N..8)", DisplayName = "Вместимость(37)" },
                    }
                },
                new ArticleFields
                {
                    Level = 3,
                    Elements = new List<Element>()
                    {
                        new Element{ Name = "[37] Count of Trade Items (N..8)", DisplayName = "Вместимость(37)" },
                    }
                },
            },
        };

        /// <summary>
        /// Ignores equipment_id and lists every article as a name element and a flags element. The
        /// flags here are empty strings, so each flags element comes out empty. A bool given as
        /// element content is written by LINQ to XML as "true".
        /// </summary>
        public static GetArticleListResponse GetArticleList(int equipment_id)
        {
            var xml = new XElement("response",
                new XAttribute("name", "get-article-list-response"),
                new XAttribute("id", (-1)),
                new XElement("result", new XElement("return-value", true)),
                new XElement("articles", Articles.Select(x => new XElement("article", new XElement("name", x.Name), new XElement("flags", x.Flags)))));
            var doc = new XDocument();
            doc.Add(xml);

            var res = new GetArticleListResponse(doc);
            return res;
        }

        /// <summary>
        /// Finds the first article whose name equals name exactly and reports that article's
        /// fields, grouped by aggregation level. It returns null when no article matches, so
        /// callers must check for null before use.
        /// </summary>
        public static GetArticleFieldsResponse GetArticleFields(int equipment_id, string name)
        {
            int equalsIndex = -1;
            for (int i = 0; i < Articles.Count; i++)
            {
                if (Articles[i].Name == name)
                {
                    equalsIndex = i;
                    break;
                }
            }

            if (equalsIndex != -1)
            {
                // Builds article-data-descriptions with one aggregation-level element per level.
                // Each of those holds the level id and a data-field-descriptions list whose
                // element entries give a field name and a display name.
                var xml = new XElement("response",
                    new XAttribute("name", "get-article-fields-response"),
                    new XAttribute("id", (-1)),
                    new XElement("result", new XElement("return-value", true)),
                    new XElement(
                            new XElement("article-data-descriptions", ArticleFieldsList[equalsIndex].Select(x =>
                                new XElement("aggregation-level",
                                    new XElement("id", x.Level),
                                    new XElement("data-field-descriptions", x.Elements.Select(e =>
                                        new XElement("element",
                                            new XElement("name", e.Name),
                                            new XElement("display-name", e.DisplayName))))))))
                    );
                var doc = new XDocument();
                doc.Add(xml);

                var res = new GetArticleFieldsResponse(doc);
                return res;
            }

            return null;
        }

        /// <summary>
        /// Per-article aggregation levels with their child counts, kept in the same order as
        /// Articles. For the second article the counts by level are 20, 4, 2 and 4.
        /// GetAggregationLevels and StartProduction read these child counts to size and fill the
        /// containers.
        /// </summary>
        private static readonly List<AggregationLevel>[] AggregationLevelsInfo = new List<AggregationLevel>[]
        {
            new List<AggregationLevel>()
            {
                new AggregationLevel{ Level = 0, ChildCount = 20, Name = "Упаковка" },
                new AggregationLevel{ Level = 2, ChildCount = 2, Name = "Гофрокороб" },
                new AggregationLevel{ Level = 3, ChildCount = 4, Name = "Паллета" }
            },
            new List<AggregationLevel>()
            {
                new AggregationLevel{ Level = 0, ChildCount = 20, Name = "Упаковка" },
                new AggregationLevel{ Level = 1, ChildCount = 4, Name = "Бандероль" },
                new AggregationLevel{ Level = 2, ChildCount = 2, Name = "Гофрокороб" },
                new AggregationLevel{ Level = 3, ChildCount = 4, Name = "Паллета" }
            },
        };

        /// <summary>
        /// Uses the same exact-name article lookup as GetArticleFields. It lists each level's id,
        /// name and child-count, and returns null for an unknown article name.
        /// </summary>
        public static GetAggregationLevelListResponse GetAggregationLevelList(int equipment_id, string name)
        {
            int equalsIndex = -1;
            for (int i = 0; i < Articles.Count; i++)
            {
                if (Articles[i].Name == name)
                {
                    equalsIndex = i;
                    break;
                }
            }

            if (equalsIndex != -1)
            {
                var xml = new XElement("response",
                    new XAttribute("name", "get-aggregation-level-list-response"),
                    new XAttribute("id", (-1)),
                    new XElement("result", new XElement("return-value", true)),
                    new XElement(
                            new XElement("aggregation-level-info", AggregationLevelsInfo[equalsIndex].Select(x => new XElement("aggregation-level",
                                new XElement("id", x.Level),
                                new XElement("name", x.Name),
                                new XElement("child-count", x.ChildCount))))));
                var doc = new XDocument();
                doc.Add(xml);

                var res = new GetAggregationLevelListResponse(doc);
                return res;
            }

            return null;
        }


        /// <summary>
        /// Returns the stored list itself, not a copy, so callers must not modify it. It returns
        /// null for an unknown article name, and StartProduction then skips aggregation entirely.
        /// </summary>
        private static List<AggregationLevel> GetAggregationLevels(string name)
        {
            List<AggregationLevel> res = null;
            for (int i = 0; i < Articles.Count; i++)
            {
                if (Articles[i].Name == name)
                {
                    res = AggregationLevelsInfo[i];
                    break;
                }
            }
            return res;
        }

        /// <summary>
        /// Reports true only when id is positive and a packing loop was running. The id is not
        /// matched against any production, so any positive id stops whatever order is on the line.
        /// </summary>
        public static StopProductionResponse StopProduction(int id)
        {
            bool status = false;
            if (id > 0)
            {
                // Clearing running makes the packing loop leave its while condition on its next
                // check. The loop then does its final bookkeeping and frees the line.
                if (running) 
                {
                    running = false;

                    // The wait is longer than the packing loop's longest per-iteration sleep of
                    // 1499 ms, so the loop has a chance to see the cleared flag before the
                    // response goes back.
                    Thread.Sleep(2000);

                    status = true;
                }
            }

            // The return value is written as "true" or "false" because of ToString().ToLower().
            // The description element is left empty.
            var xml = new XElement("response",
                new XAttribute("name", "stop-production-response"),
                new XAttribute("id", (-1)),
                new XElement("result", new XElement("return-value", status.ToString().ToLower())),
                new XElement("description", string.Empty));
            var doc = new XDocument();
            doc.Add(xml);

            var res = new StopProductionResponse(doc);
            return res;
        }

        /// <summary>
        /// Starts the order only if it exists and its status is New or Failed. All the work happens
        /// on background threads, and the response returns immediately after the outer thread is
        /// started.
        /// </summary>
        public static StartProductionResponse StartProduction(int id)
        {
            // An unknown id gives null here, and the method then answers false without starting
            // any thread.
            ProductionDTO production = GetProductionByID(id);
            bool status = false;

            if (production != null)
            {
                // Any other status, such as InProgress or Done, answers false, so an order that is
                // already running cannot be started a second time through this call.
                if (production.status == (int)ProductionStatus.eStatus.New 
                    || production.status == (int) ProductionStatus.eStatus.Failed)
                {
                    // Outer worker thread. It waits for the line, generates serials, starts the
                    // packing thread and then updates progress once a second until the order
                    // leaves the line. IsBackground means it does not keep the process alive.
                    new Thread(() =>
                    {
                        // Setting Starting before waiting for the line lets anyone polling see the
                        // order as queued while another order still holds the line.
                        UpdateProductionStatus(production, ProductionStatus.eStatus.Starting);

                        // A new order waits here while another order holds the line, so only one
                        // packing loop works on the shared queues at a time.
                        while (true)
                        {
                            lock (lineSyncObj)
                            {
                                if (!lineBusy)
                                {
                                    lineBusy = true;
                                    break;
                                }
                            }
                            Thread.Sleep(1000);
                        }

                        // The generators append to these queues, so they are replaced with fresh
                        // lists here. Without this, serials or containers left over from the
                        // previous order would be consumed into this batch.
                        snList = new List<SnDTO>();
                        wrapperList = new List<WrapperDTO>();
                        caseList = new List<CaseDTO>();
                        palletList = new List<PalletDTO>();

                        // Only the matching GenerateSerialsFor method sets each flag to true. An
                        // article without a given level therefore leaves that flag false, and the
                        // packing loop skips that kind of container.
                        aggregateToWrappers = false;
                        aggregateToCases = false;
                        aggregateToPallets = false;

                        // The expiry date parsed here is copied onto every serial the packing loop
                        // handles, as product_shelf_date.
                        DateTime exp = DateFormatConverter.StringToDateTime(production.product_expiry_date);

                        DateTime now = DateTime.Now;

                        UpdateProductionStatus(production, ProductionStatus.eStatus.Generation);

                        // CreateBatch adds the batch to the store and also writes batch_serial and
                        // batch_id back onto the production.
                        BatchDTO batchDto = CreateBatch(production, now);

                        // The batch takes the user of the order, not the user of the session that
                        // called StartProduction.
                        batchDto.user_login = production.user_login;
                        batchDto.user_name = production.user_name;

                        UpdateBatchStatus(batchDto, BatchStatus.eStatus.New);

                        // Collects every serial already in use. GenerateSns checks each new random
                        // serial against this set and adds each one it creates.
                        var snsSerials = new HashSet<string>();

                        // Extra serials are a percentage of sn_amount, rounded half to even and
                        // never less than 1 when sn_extra is positive. For example, 100 with
                        // sn_extra 10 gives 110. 5 with sn_extra 10 gives Math.Round(0.5) = 0,
                        // which is raised to 1, for a total of 6.
                        production.sn_generated_amount = production.sn_amount;
                        if (production.sn_extra != null)
                        {
                            if (production.sn_extra > 0)
                            {
                                double extraGenerate = Math.Round((double)production.sn_extra * (double)production.sn_amount/100.0);
                                if (extraGenerate < 1.0)
                                {
                                    extraGenerate = 1;
                                }
                                production.sn_generated_amount += (int)extraGenerate;
                            }
                        }

                        long snsExistCount;
                        // Serials already attached to this batch count toward the target, so only
                        // the shortfall is generated.
                        List<SnDTO> existingSns = GetAllSnsByBatchID(batchDto.batch_id, out snsExistCount);

                        if (snsExistCount < production.sn_generated_amount)
                        {
                            foreach (var sn in existingSns)
                            {
                                snsSerials.Add(sn.serial);
                            }

                            // Number of serials still missing. For example, a target of 110 with 0
                            // existing gives 110 new serials.
                            long snNeedToGenerate = production.sn_generated_amount - snsExistCount;
                            long snsGtinExistCount;
                            // Serials of other batches under the same GTIN are added too, so a new
                            // serial never repeats one already issued for the product.
                            foreach (var sn in GetAllSnsByGTIN(batchDto.product_gtin, out snsGtinExistCount))
                            {
                                snsSerials.Add(sn.serial);
                            }

                            // The shelf date is set only after serial generation reports success.
                            if (GenerateSns(now, production, batchDto, snsSerials, snNeedToGenerate))
                            {
                                // The settings object sets expiry_date_format to 0, so as
                                // initialized the expiry string is parsed with that format. The
                                // shelf-life fallback is used only when the format is null.
                                if (settingsDto.expiry_date_format != null)
                                {
                                    batchDto.product_shelf_date = DateFormatConverter.StringToDateTime(production.product_expiry_date, (DateFormat)settingsDto.expiry_date_format);
                                }
                                else
                                {
                                    batchDto.product_shelf_date = DateTime.Now.AddDays(production.product_shelf_life);
                                }
                            }
                        }

                        // Returns null for an unknown article. Aggregation generation and the
                        // level lookup in the packing loop are then skipped.
                        var levels = GetAggregationLevels(production.article);

                        // Null counters become 0 so that the arithmetic below and in the packing
                        // loop never works on null.
                        production.sn_ok = production.sn_ok ?? 0;
                        production.sn_nok = production.sn_nok ?? 0;
                        production.sn_packed = production.sn_packed ?? 0;
                        production.progress = production.progress ?? 0;

                        // Recomputes the unassigned count from the totals, overwriting the running
                        // count that GenerateSns kept. For example, 110 generated with 0 OK and 0
                        // NOK gives 110.
                        production.sn_unassigned = production.sn_generated_amount - production.sn_ok - production.sn_nok;

                        // The creation date is stamped before aggregation, because
                        // GenerateSerialsFor copies create_date onto every container it makes.
                        production.create_date = DateTime.Now;
                        //Сохраняем в базу и статус
                        UpdateProductionStatus(production, ProductionStatus.eStatus.Restarting);

                        // Container serials are generated only when the article has aggregation
                        // levels. This call is also what sets the aggregate flags and fills the
                        // container queues.
                        if (levels != null)
                        {
                            GenerateAggregationSerials(levels, production, batchDto);
                        }

                        // Для теста спускаем Сбор коробов
                        UpdateProductionStatus(production, ProductionStatus.eStatus.Aggregation);

                        // Short pauses between the status steps give pollers a chance to observe
                        // the Aggregation and TerminalReady states.
                        Thread.Sleep(500);

                        UpdateProductionStatus(production, ProductionStatus.eStatus.TerminalReady);

                        Thread.Sleep(500);

                        //Ставим статус - запущен
                        UpdateProductionStatus(production, ProductionStatus.eStatus.InProgress);
                        // The batch becomes InProgress only after all serials and containers
                        // exist.
                        UpdateBatchStatus(batchDto, BatchStatus.eStatus.InProgress);

                        // Both values are read by GetLineStatus and by the progress loop below.
                        // That loop keeps running only while the name is non-empty and the status
                        // is Run.
                        LoadedOrderName = production.order_name;
                        LoadedOrderStatus = (int) LineItems.StatusLineItem.Statuses.Run;

                        // Packing thread. It consumes the queues filled above and reports
                        // completion through LoadedOrderName, LoadedOrderStatus and lineBusy.
                        new Thread(() =>
                        {
                            // running is set here, inside the thread, so StopProduction only takes
                            // effect once this thread has actually started.
                            running = true;

                            // Items that have been confirmed but not yet put into a parent
                            // container, kept in arrival order. Parents always take children from
                            // the front of these lists.
                            List<SnDTO> snsPacked = new List<SnDTO>();
                            List<WrapperDTO> wrappersPacked = new List<WrapperDTO>();
                            List<CaseDTO> casesPacked = new List<CaseDTO>();

                            // Child counts stay 0 for any level the article lacks. The switch
                            // below takes only the Wrapper, Case and Pallet levels; any other
                            // level id is ignored.
                            var snInWrapper = 0;
                            var wrappersInCase = 0;
                            var casesInPallet = 0;

                            if (levels != null)
                            {
                                foreach (var l in levels)
                                {
                                    switch (l.Level)
                                    {
                                        case (int) AggregationLevels.eLevels.Wrapper:
                                            snInWrapper = l.ChildCount;
                                            break;

                                        case (int) AggregationLevels.eLevels.Case:
                                            wrappersInCase = l.ChildCount;
                                            break;

                                        case (int) AggregationLevels.eLevels.Pallet:
                                            casesInPallet = l.ChildCount;
                                            break;
                                    }
                                }
                            }

                            // Each iteration takes at most one serial from the queue and then
                            // fills at most one container, working upward from wrappers to cases
                            // to pallets.
                            while (running)
                            {
                                // Random.Next excludes its upper bound, so each iteration sleeps
                                // between 100 and 1499 ms, in the finally block.
                                int timeout = rnd.Next(100, 1500);

                                try
                                {
                                    // Serials are taken from the front of the queue in the order
                                    // GenerateSns produced them.
                                    if (snList.Count > 0)
                                    {
                                        var sn = snList[0];
                                    
                                        snList.RemoveAt(0);

                                        // Batch and product data are copied onto each serial as it
                                        // passes the line.
                                        sn.batch_id = batchDto.batch_id;
                                        sn.batch_serial = batchDto.batch_serial;
                                        sn.user_name = production.user_name;
                                        sn.product_name = production.product_name;
                                        sn.product_shelf_life = production.product_shelf_life;
                                        sn.product_shelf_date = exp;
                                        
                                        // rnd.Next(100) returns 0 to 99, and only 0, 27, 54 and 81
                                        // are divisible by 27, so about 4 in 100 serials are
                                        // marked Bad.
                                        var isNok = rnd.Next(100) % 27 == 0;
                                        sn.status = isNok ? (byte)SnStatus.eStatus.Bad : (byte)SnStatus.eStatus.Ok;

                                        // Every serial taken from the queue, good or bad, reduces
                                        // the unassigned count. Only good serials go on to be
                                        // packed.
                                        production.sn_unassigned = production.sn_unassigned - 1;

                                        if (isNok)
                                            production.sn_nok += 1;
                                        else
                                        {
                                            production.sn_ok += 1;
                                            snsPacked.Add(sn);
                                        }
                                    }

                                    // With the queue empty, the loop ends unless at least one
                                    // level still has enough children to fill a container. For
                                    // example, with 4 serials per wrapper and 2 wrappers per case,
                                    // it ends when fewer than 4 serials, fewer than 2 wrappers and
                                    // fewer than casesInPallet cases are waiting.
                                    if (snList.Count == 0)
                                    {
                                        // With wrappers in use, the threshold is the number of
                                        // serials per wrapper. Otherwise it is the case child
                                        // count, which in that mode is also counted in serials.
                                        var minCount = aggregateToWrappers ? snInWrapper : wrappersInCase;
                                        if (snsPacked.Count < minCount && wrappersPacked.Count < wrappersInCase && casesPacked.Count < casesInPallet)
                                        {
                                            running = false;
                                            continue;
                                        }
                                    }

                                    if (levels != null)
                                    {
                                        // A wrapper is filled only when wrappers are in use,
                                        // enough good serials are waiting and a wrapper serial is
                                        // still queued.
                                        if (aggregateToWrappers && snsPacked.Count >= snInWrapper && wrapperList.Count > 0)
                                        {
                                            var wrapper = wrapperList[0];
                                            wrapperList.RemoveAt(0);

                                            wrapper.batch_id = batchDto.batch_id;
                                            wrapper.batch_serial = batchDto.batch_serial;
                                            wrapper.user_name = production.user_name;
                                            wrapper.product_name = production.product_name;
                                            wrapper.product_gtin = production.product_gtin;
                                            wrapper.child_amount = snInWrapper;

                                            // The first snInWrapper serials in arrival order get
                                            // the wrapper as their parent and move to Packed.
                                            for (int i = 0; i < snInWrapper; i++)
                                            {
                                                snsPacked[i].parent_id = wrapper.id;
                                                snsPacked[i].parent_type = (byte)PackageType.eType.Wrapper;
                                                snsPacked[i].status = (byte)SnStatus.eStatus.Packed;
                                                production.sn_packed = production.sn_packed + 1;
                                            }
                                            wrapper.status = (byte)WrapperStatus.eStatus.Ok;
                                            production.wrapper_ok = production.wrapper_ok + 1;

                                            // The packed serials are removed only after the loop
                                            // above, because it indexes snsPacked from 0.
                                            snsPacked.RemoveRange(0, snInWrapper);

                                            wrappersPacked.Add(wrapper);
                                            // continue skips the case and pallet checks in this
                                            // iteration. The finally block still runs, so the
                                            // sleep still happens.
                                            continue;
                                        }

                                        else if (aggregateToCases)
                                        {
                                            // Cases hold wrappers when wrappers are in use, and
                                            // hold serials directly otherwise.
                                            if (aggregateToWrappers)
                                            {
                                                // Needs wrappersInCase finished wrappers waiting and
                                                // a case serial still queued.
                                                if (wrappersPacked.Count >= wrappersInCase && caseList.Count > 0)
                                                {
                                                    var box = caseList[0];
                                                    caseList.RemoveAt(0);

                                                    box.batch_id = batchDto.batch_id;
                                                    box.batch_serial = batchDto.batch_serial;
                                                    box.user_name = production.user_name;
                                                    box.product_name = production.product_name;
                                                    box.product_gtin = production.product_gtin;
                                                    box.child_amount = wrappersInCase;

                                                    // The first wrappersInCase wrappers in arrival order
                                                    // get this case as their parent and move to Packed.
                                                    for (int i = 0; i < wrappersInCase; i++)
                                                    {
                                                        wrappersPacked[i].parent_id = box.id;
                                                        wrappersPacked[i].status = (byte)WrapperStatus.eStatus.Packed;
                                                    }
                                                    box.status = (byte)BoxStatus.eStatus.Ok;
                                                    production.case_ok = production.case_ok + 1;

                                                    wrappersPacked.RemoveRange(0, wrappersInCase);

                                                    casesPacked.Add(box);
                                                    continue;
                                                }
                                            }
                                            else
                                            {
                                                // Without wrappers, the case level's child count is
                                                // used as the number of serials per case. For
                                                // example, a child count of 2 puts two serials into
                                                // each case.
                                                if (snsPacked.Count >= wrappersInCase && caseList.Count > 0)
                                                {
                                                    var box = caseList[0];
                                                    caseList.RemoveAt(0);

                                                    box.batch_id = batchDto.batch_id;
                                                    box.batch_serial = batchDto.batch_serial;
                                                    box.user_name = production.user_name;
                                                    box.product_name = production.product_name;
                                                    box.product_gtin = production.product_gtin;
                                                    box.child_amount = wrappersInCase;

                                                    // Serials placed straight into a case get
                                                    // parent_type Case and the status Packed.
                                                    for (int i = 0; i < wrappersInCase; i++)
                                                    {
                                                        snsPacked[i].parent_id = box.id;
                                                        snsPacked[i].parent_type = (byte)PackageType.eType.Case;
                                                        snsPacked[i].status = (byte)SnStatus.eStatus.Packed;
                                                        production.sn_packed = production.sn_packed + 1;
                                                    }
                                                    box.status = (byte)BoxStatus.eStatus.Ok;
                                                    production.case_ok = production.case_ok + 1;

                                                    snsPacked.RemoveRange(0, wrappersInCase);

                                                    casesPacked.Add(box);
                                                    continue;
                                                }
                                            }

                                        }

                                        // Pallets are checked only in iterations where no wrapper
                                        // or case was filled, because filling one of those ends
                                        // the iteration with continue.
                                        if (aggregateToPallets)
                                        {
                                            // Needs casesInPallet finished cases waiting and a
                                            // pallet serial still queued.
                                            if (casesPacked.Count >= casesInPallet && palletList.Count > 0)
                                            {
                                                var pallet = palletList[0];
                                                palletList.RemoveAt(0);

                                                pallet.batch_id = batchDto.batch_id;
                                                pallet.batch_serial = batchDto.batch_serial;
                                                pallet.user_name = production.user_name;
                                                pallet.product_name = production.product_name;
                                                pallet.product_gtin = production.product_gtin;
                                                pallet.child_amount = casesInPallet;

                                                // The first casesInPallet cases in arrival order get
                                                // this pallet as their parent and move to Packed.
                                                for (int i = 0; i < casesInPallet; i++)
                                                {
                                                    casesPacked[i].parent_id = pallet.id;
                                                    casesPacked[i].status = (byte)BoxStatus.eStatus.Packed;
                                                }
                                                pallet.status = (byte)PalletStatus.eStatus.Ok;
                                                production.pallet_ok = production.pallet_ok + 1;

                                                // There is no continue after a pallet, so the
                                                // iteration goes straight on to the sleep in
                                                // finally.
                                                casesPacked.RemoveRange(0, casesInPallet);
                                            }
                                        }
                                    }
                                }
                                catch (Exception) { }
                                finally
                                {
                                    // The sleep sits in finally so that it runs after continue and
                                    // after a swallowed exception alike. This keeps an iteration
                                    // from spinning without delay.
                                    Thread.Sleep(timeout);
                                }
                            }

                            // Final totals once the loop has stopped. The generated amount takes
                            // the OK count, or the NOK count if OK is null, or 0. The ordered
                            // amount becomes the OK count.
                            production.sn_generated_amount = production.sn_ok ?? production.sn_nok ?? 0;
                            production.sn_amount = production.sn_ok ?? 0;
                            production.sn_unassigned = 0;
                            // Container amounts are reduced to the number actually filled.
                            production.wrapper_amount = production.wrapper_ok;
                            production.case_amount = production.case_ok;
                            production.pallet_amount = production.pallet_ok;

                            // Serials still New for this batch are deleted from the store. These
                            // are the ones the loop never took from the queue.
                            RemoveAllSnsWith(batchDto.batch_id, PackageStatus.eStatus.New);
                            // Containers still in the Ok state are deleted for this batch. Each
                            // comparison uses the byte value of the given PackageStatus against
                            // the stored status.
                            RemoveAllWrappersWith(batchDto.batch_id, PackageStatus.eStatus.Ok);
                            RemoveAllCasesWith(batchDto.batch_id, PackageStatus.eStatus.Ok);
                            RemoveAllPalletsWith(batchDto.batch_id, PackageStatus.eStatus.Ok);

                            // The batch object is the same one held in the batch store, so these
                            // changes are visible there without calling UpdateBatch.
                            batchDto.batch_status = (byte)BatchStatus.eStatus.Done;
                            batchDto.product_name = production.product_name;
                            batchDto.sn_amount = production.sn_amount;

                            // The status is set directly rather than through
                            // UpdateProductionStatus, so previous_status keeps its earlier value.
                            // The change is still visible because production is the object held in
                            // the productions list.
                            production.status = (int) ProductionStatus.eStatus.Done;

                            // Clearing the name and setting Idle ends the progress loop in the
                            // outer thread and shows the line as free in GetLineStatus.
                            LoadedOrderName = string.Empty;
                            LoadedOrderStatus = (int)LineItems.StatusLineItem.Statuses.Idle;
                            // lineBusy is cleared last, after all the bookkeeping, so a waiting
                            // order cannot replace the queues while this order is still finishing.
                            lock (lineSyncObj)
                            {
                                lineBusy = false;
                            }

                        }) {IsBackground = true}.Start();

                        // Progress loop. It runs until the packing thread clears the order name or
                        // sets the status to something other than Run, recalculating progress once
                        // a second.
                        while (!string.IsNullOrWhiteSpace(LoadedOrderName) && LoadedOrderStatus == (int) LineItems.StatusLineItem.Statuses.Run)
                        {
                            try
                            {
                                // Exceptions from the progress update are swallowed, and the
                                // one-second sleep in finally still applies.
                                UpdateProccessProduction(production);
                            }
                            catch (Exception) { }
                            finally
                            {
                                Thread.Sleep(1000);
                            }
                        }
                    }){IsBackground = true}.Start();

                    // true means only that the outer thread was started. Generation and packing
                    // continue after the response has been returned.
                    status = true;
                }
            }

            // The bool is passed as element content, which LINQ to XML writes as "true" or
            // "false".
            var xml = new XElement("response",
                new XAttribute("name", "start-production-response"),
                new XAttribute("id", (-1)),
                new XElement("result", new XElement("return-value", status)),
                new XElement("description", string.Empty));
            var doc = new XDocument();
            doc.Add(xml);

            var res = new StartProductionResponse(doc);
            return res;
        }

        /// <summary>
        /// Event entries kept in insertion order. GetEventList reads them from the end, newest
        /// first, and eventsSyncObj guards every access.
        /// </summary>
        private static readonly List<EventDTO> events = new List<EventDTO>();

        private static readonly object eventsSyncObj = new object();

        /// <summary>
        /// Count taken under the events lock.
        /// </summary>
        public static int EventsCount()
        {
            lock (eventsSyncObj)
            {
                return events.Count;
            }
        }

        /// <summary>
        /// Returns the newest events first, after skipping skip of them and stopping at pageSize.
        /// count is the number of entries returned, not the total number of events.
        /// </summary>
        public static List<EventDTO> GetEventList(EventFilterDTO filter, out long count, int? skip = null, int? pageSize = null)
        {
            List<EventDTO> res = new List<EventDTO>();

            // Only a filter with sort_by_date equal to true returns events. Null or false gives an
            // empty list with count 0.
            if (filter.sort_by_date == true)
            {
                lock (eventsSyncObj)
                {
                    // Defaults are no skip and no size limit. For example, with 25 events, skip 5
                    // and pageSize 10, indexes 24 to 20 are skipped and indexes 19 down to 10 are
                    // returned.
                    int i = skip ?? 0, j = pageSize ?? Int32.MaxValue;
                    for (int k = events.Count - 1; k >= 0 && res.Count < j; k--)
                        if (i > 0)
                            i--;
                        else
                            res.Add(events[k]);
                }
            }

            count = res.Count;
            return res;
        }

        /// <summary>
        /// Productions in creation order. productionsSyncObj guards every read and write.
        /// </summary>
        private static readonly List<ProductionDTO> productions = new List<ProductionDTO>();

        private static readonly object productionsSyncObj = new object();

        /// <summary>
        /// Returns every production whose status is in filter.status_list, or every production when
        /// the list is null. "desc" gives newest first and any other direction, including null,
        /// gives creation order.
        /// </summary>
        public static List<ProductionDTO> GetProduction(ProductionFilterDTO filter)
        {
            List<ProductionDTO> res = new List<ProductionDTO>();

            lock (productionsSyncObj)
            {
                // The direction is compared exactly, so "DESC" or "Desc" falls through to
                // ascending order.
                if (filter.direction == "desc")
                {
                    for (int i = productions.Count - 1; i >= 0; i--)
                    {
                        ProductionDTO production = productions[i];

                        if (filter.status_list != null)
                        {
                            if (filter.status_list.Contains(production.status))
                            {
                                res.Add(production);
                            }
                        }
                        else
                        {
                            res.Add(production);
                        }
                    }
                }
                else
                {
                    foreach (var production in productions)
                    {
                        if (filter.status_list != null)
                        {
                            if (filter.status_list.Contains(production.status))
                            {
                                res.Add(production);
                            }
                        }
                        else
                        {
                            res.Add(production);
                        }
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Same filtering and ordering as the other overload, with paging applied after filtering.
        /// </summary>
        public static List<ProductionDTO> GetProduction(ProductionFilterDTO filter, out long filteredCount, int? skip = null,
            int? pageSize = null)
        {
            List<ProductionDTO> result = new List<ProductionDTO>();
            // skip defaults to 0 and pageSize to no limit.
            int i = skip ?? 0, j = pageSize ?? Int32.MaxValue;

            lock (productionsSyncObj)
            {
                if (filter.direction == "desc")
                {
                    // All matches are collected here, and skip and pageSize are applied below.
                    for (int k = productions.Count - 1; k >= 0; k--)
                    {
                        ProductionDTO production = productions[k];
                        if (filter.status_list != null)
                        {
                            if (filter.status_list.Contains(production.status))
                            {
                                result.Add(production);
                            }
                        }
                        else
                        {
                            result.Add(production);
                        }
                    }
                }
                else
                {
                    for (int k = 0; k < productions.Count; k++)
                    {
                        ProductionDTO production = productions[k];
                        if (filter.status_list != null)
                        {
                            if (filter.status_list.Contains(production.status))
                            {
                                result.Add(production);
                            }
                        }
                        else
                        {
                            result.Add(production);
                        }
                    }
                }
            }

            // filteredCount counts all matches collected above, before paging.
            filteredCount = result.Count;

            var res = new List<ProductionDTO>();
            // Paging over the filtered list. For example, 30 matches with skip 20 and pageSize 15
            // return matches 20 to 29, while filteredCount stays 30.
            for (int k = i; k < result.Count && res.Count < j; k++)
                res.Add(result[k]);

            return res;
        }

        /// <summary>
        /// Count taken under the productions lock.
        /// </summary>
        public static long ProductionCount()
        {
            lock (productionsSyncObj)
            {
                return productions.Count;
            }
        }

        /// <summary>
        /// Linear search by id. A null id equals no production id, so the result is null.
        /// </summary>
        public static ProductionDTO GetProductionByID(int? id)
        {
            ProductionDTO res = null;

            lock (productionsSyncObj)
            {
                foreach (ProductionDTO production in productions)
                {
                    if (production.id == id)
                    {
                        res = production;
                        break;
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Returns productions whose id is in ids, in creation order. ids must not be null, because
        /// Contains is called on it for each production.
        /// </summary>
        public static List<ProductionDTO> GetProductionByIDs(List<int> ids)
        {
            List<ProductionDTO> res = new List<ProductionDTO>();

            lock (productionsSyncObj)
            {
                foreach (ProductionDTO production in productions)
                {
                    if (ids.Contains(production.id))
                    {
                        res.Add(production);
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// The lookup takes and releases the lock itself, and the removal then runs in a second
        /// lock section. Nothing happens when no production matches.
        /// </summary>
        public static void DeleteProduction(int? id)
        {
            ProductionDTO res = GetProductionByID(id);

            lock (productionsSyncObj)
            {
                if (res != null)
                {
                    productions.Remove(res);
                }
            }
        }

        /// <summary>
        /// Exact, case-sensitive match on order_name. Several productions may share a name, so a
        /// list is returned.
        /// </summary>
        public static List<ProductionDTO> GetProductionByName(string name)
        {
            List<ProductionDTO> res = new List<ProductionDTO>();

            lock (productionsSyncObj)
            {
                foreach (ProductionDTO production in productions)
                {
                    if (production.order_name == name)
                    {
                        res.Add(production);
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Assigns the next id, fills in user and equipment names and stores dto, returning the new
        /// id. The caller's object itself is what gets stored.
        /// </summary>
        public static int CreateProduction(ProductionDTO dto)
        {
            int res = 0;

            lock (productionsSyncObj)
            {
                // Incrementing the counter inside the lock keeps concurrent calls from getting the
                // same id.
                lastID++;
                dto.id = lastID;
                // An unknown user_id produces an empty UserDTO rather than null, and its default
                // field values are then copied into dto.
                UserDTO user = GetUserByID(dto.user_id);
                dto.user_id = user.user_id;
                dto.user_login = user.login;
                // The stored user name is the first name and the last name joined by one space.
                dto.user_name = string.Format("{0} {1}", user.first_name, user.last_name);
                dto.equipment_name = Equipment.equipment_name;

                res = lastID;

                productions.Add(dto);
            }

            return res;
        }

        /// <summary>
        /// The single medicine entry. GetAllMedicine returns this list itself.
        /// </summary>
        private static readonly List<MedicineDTO> medicine = new List<MedicineDTO>
        {
            new MedicineDTO { id = 1, gtin = "04638798130506", name = "Препарат", product_shelf_life = 730 }
        };

        /// <summary>
        /// Returns the shared list itself, so adding to the result changes the stored data.
        /// </summary>
        public static List<MedicineDTO> GetAllMedicine()
        {
            return medicine;
        }

        public static long MedicineCount()
        {
            return medicine.Count;
        }

        /// <summary>
        /// Batches in creation order. batchsSyncObj guards the list.
        /// </summary>
        private static readonly List<BatchDTO> batchs = new List<BatchDTO>();

        private static readonly object batchsSyncObj = new object();

        public static long BatchasCount()
        {
            lock (batchsSyncObj)
            {
                return batchs.Count;
            }
        }

        /// <summary>
        /// Returns the shared list itself. The lock covers only the return, so callers who iterate
        /// the result do so without holding it.
        /// </summary>
        public static IList<BatchDTO> GetAllBatchas()
        {
            lock (batchsSyncObj)
            {
                return batchs;
            }
        }

        /// <summary>
        /// Scans the whole list without stopping at a match, so if two batches ever shared an id
        /// the last one would be returned. A null id returns null.
        /// </summary>
        public static BatchDTO GetBatchByID(int? id)
        {
            BatchDTO res = null;

            if (id != null)
            {
                lock (batchsSyncObj)
                {
                    foreach (BatchDTO batch in batchs)
                    {
                        if (batch.batch_id == id)
                        {
                            res = batch;
                        }
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Looks the batch up first and takes the lock only for the removal. An unknown id does
        /// nothing.
        /// </summary>
        public static void DelateBatch(int? id)
        {
            BatchDTO res = GetBatchByID(id);

            if (res != null)
                lock (batchsSyncObj)
                {
                    batchs.Remove(res);
                }
        }

        /// <summary>
        /// Blank or whitespace serials return null without scanning. Like GetBatchByID, the last
        /// match wins.
        /// </summary>
        public static BatchDTO GetBatchBySerial(string serial)
        {
            BatchDTO res = null;

            if (!string.IsNullOrWhiteSpace(serial))
            {
                lock (batchsSyncObj)
                {
                    foreach (BatchDTO batch in batchs)
                    {
                        if (batch.batch_serial == serial)
                        {
                            res = batch;
                        }
                    }
                }
            }

            return res;
        }
    
        /// <summary>
        /// Walks batches from newest to oldest and keeps those matching every filter field that is
        /// set. It then pages the matches, with filteredCount taken before paging.
        /// </summary>
        public static List<BatchDTO> GetBatchasByFilter(BatchFilterDTO filter, out long filteredCount, int? skip = null, int? pageSize = null)
        {
            List<BatchDTO> result = new List<BatchDTO>();

            int i = skip ?? 0, j = pageSize ?? Int32.MaxValue;

            lock (batchsSyncObj)
            {
                for (int k = batchs.Count - 1; k >= 0; k--)
                {
                    BatchDTO batch = batchs[k];
                    // A blank text criterion is skipped, and a set one must match exactly and
                    // case-sensitively.
                    if (!string.IsNullOrWhiteSpace(filter.serial))
                    {
                        if (filter.serial != batch.batch_serial)
                        {
                            continue;
                        }
                    }
                    if (!string.IsNullOrWhiteSpace(filter.product_gtin))
                    {
                        if (filter.product_gtin != batch.product_gtin)
                        {
                            continue;
                        }
                    }
                    if (!string.IsNullOrWhiteSpace(filter.product_name))
                    {
                        if (filter.product_name != batch.product_name)
                        {
                            continue;
                        }
                    }
                    // A null sn_amount or status criterion means that field is not filtered.
                    if (filter.sn_amount != null)
                    {
                        if (filter.sn_amount != batch.sn_amount)
                        {
                            continue;
                        }
                    }
                    if (filter.status != null)
                    {
                        if (filter.status != batch.batch_status)
                        {
                            continue;
                        }
                    }

                    result.Add(batch);
                }
            }

            // filteredCount is the number of all matches. For example, 30 matches with skip 10 and
            // pageSize 10 return the eleventh to twentieth newest and report 30.
            filteredCount = result.Count;

            var res = new List<BatchDTO>();
            for (int k = i; k < result.Count && res.Count < j; k++)
                res.Add(result[k]);

            return res;
        }

        /// <summary>
        /// Replaces the first batch whose batch_id matches with dto. An unknown id leaves the store
        /// unchanged without an error.
        /// </summary>
        public static void UpdateBatch(BatchDTO dto)
        {
            lock (batchsSyncObj)
            {
                for (int i = 0; i < batchs.Count; i++)
                {
                    if (batchs[i].batch_id == dto.batch_id)
                    {
                        batchs[i] = dto;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// previous_status must be recorded before status is overwritten, otherwise it would hold
        /// the new value. UpdateProduction then stores the object.
        /// </summary>
        public static void UpdateProductionStatus(ProductionDTO dto, ProductionStatus.eStatus status)
        {
            dto.previous_status = dto.status;
            dto.status = (int)status;

            UpdateProduction(dto);
        }

        /// <summary>
        /// Replaces the first production with the same id with dto. An unknown id is ignored
        /// without an error.
        /// </summary>
        public static void UpdateProduction(ProductionDTO dto)
        {
            lock (productionsSyncObj)
            {
                for (int i = 0; i < productions.Count; i++)
                {
                    if (productions[i].id == dto.id)
                    {
                        productions[i] = dto;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Only the field on the given object changes. The object is the one CreateBatch put into
        /// the store, so the change shows there too.
        /// </summary>
        private static void UpdateBatchStatus(BatchDTO batchDto, BatchStatus.eStatus status)
        {
            batchDto.batch_status = (byte) status;
        }

        /// <summary>
        /// Creates a batch with a random serial that is unique among existing batches, stores it,
        /// and links it back to the production.
        /// </summary>
        private static BatchDTO CreateBatch(ProductionDTO production, DateTime now)
        {
            string batchSerial;
            var batches = GetAllBatchas();

            string prefix = string.Empty, postfix = string.Empty;

            if (!string.IsNullOrEmpty(production.batch_serial_prefix))
            {
                prefix = production.batch_serial_prefix;
            }

            // The random part fills the configured length minus the prefix, with 6 as the default
            // when no positive length is given. For example, length 6 with a 2-character prefix
            // leaves 4 random characters.
            int size =
                (int)
                    ((production.batch_serial_length > 0) ? production.batch_serial_length: 6) - prefix.Length;

            if (size > 0)
            {
                // Random serials are drawn again and again until none of the existing batches has
                // the same serial.
                do
                {
                    batchSerial = prefix + RandomGenerator.GetUniqueKey(size, production.alphabet, production.letters);
                } while (batches.Any(x => x.batch_serial == batchSerial));
            }
            else
            {
                // When the prefix already fills the length, the serial is the prefix alone and no
                // uniqueness check is made.
                batchSerial = prefix;
            }
            
            lastBatchID++;

            var batchDto = new BatchDTO
            {
                batch_serial = batchSerial, //Создается генератором серий для партий
                batch_status = (byte)0,
                create_date = now,
                user_id = production.user_id,
                batch_id = lastBatchID,
                product_gtin = production.product_gtin
            };

            // The batch is added under the batch lock. The uniqueness scan above ran on the shared
            // list without holding that lock.
            lock (batchsSyncObj)
            {
                batchs.Add(batchDto);
            }

            // StartProduction relies on these two fields being set on the production after this
            // call.
            production.batch_serial = batchDto.batch_serial;
            production.batch_id = batchDto.batch_id;

            return batchDto;
        }

        /// <summary>
        /// Recalculates progress only while unassigned serials remain. Once sn_unassigned reaches 0
        /// the last value stays.
        /// </summary>
        private static void UpdateProccessProduction(ProductionDTO productionDto)
        {
            // A null NOK count is treated as 0.
            int snNok = productionDto.sn_nok ?? 0;

            if (productionDto.sn_unassigned > 0)
            {
                // With no extra serials, progress counts every handled serial. For example, 100
                // ordered, 40 unassigned and 5 NOK give (100 − 45) × 100 / 100 = 55.
                if (productionDto.sn_amount == productionDto.sn_generated_amount)
                {
                    productionDto.progress =
                        (short)((productionDto.sn_amount - (productionDto.sn_unassigned + snNok)) * 100.0 / productionDto.sn_amount);
                }
                else
                {
                    // With extra serials, progress is the OK count against the ordered amount,
                    // capped at 100. For example, 30 OK of 100 ordered gives 30.
                    if (productionDto.sn_ok < productionDto.sn_amount)
                    {
                        productionDto.progress = (short)(((double)productionDto.sn_ok / productionDto.sn_amount) * 100);
                    }
                    else
                    {
                        productionDto.progress = 100;
                    }
                }

                // Negative results are raised to 0, for instance when unassigned plus NOK exceed
                // the ordered amount.
                if (productionDto.progress < 0)
                {
                    productionDto.progress = 0;
                }
            }
        }

        /// <summary>
        /// Serial-number entries of all batches. snsSyncObj guards every access.
        /// </summary>
        private static readonly List<SnDTO> sns = new List<SnDTO>();

        private static readonly object snsSyncObj = new object();

        /// <summary>
        /// Returns the first entry with this exact serial, or null.
        /// </summary>
        public static SnDTO GetSnBySerial(string serial)
        {
            SnDTO res = null;

            lock (snsSyncObj)
            {
                foreach (SnDTO sn in sns)
                {
                    if (sn.serial == serial)
                    {
                        res = sn;
                        break;
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Returns the first entry with this id, or null when id is null or nothing matches.
        /// </summary>
        public static SnDTO GetSnByID(int? id)
        {
            SnDTO res = null;

            lock (snsSyncObj)
            {
                if (id != null)
                {
                    foreach (SnDTO sn in sns)
                    {
                        if (sn.id == id)
                        {
                            res = sn;
                            break;
                        }
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Returns entries whose id is in ids, in store order. A null ids gives an empty list.
        /// </summary>
        public static List<SnDTO> GetSnsByIDs(List<int> ids)
        {
            List<SnDTO> res = new List<SnDTO>();

            lock (snsSyncObj)
            {
                if (ids != null)
                {
                    foreach (SnDTO sn in sns)
                    {
                        if (ids.Contains(sn.id))
                            res.Add(sn);
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Count read under the serial-number lock.
        /// </summary>
        public static int GetSnCount()
        {
            int res = 0;

            lock (snsSyncObj)
            {
                res = sns.Count;
            }

            return res;
        }

        /// <summary>
        /// Walks entries from newest to oldest, keeps those matching every criterion that is set,
        /// and then pages them. filteredCount is taken before paging.
        /// </summary>
        public static List<SnDTO> GetSnsByFilter(SnFilterDTO filter, out long filteredCount, int? skip = null, int? pageSize = null)
        {
            List<SnDTO> result = new List<SnDTO>();

            int i = skip ?? 0, j = pageSize ?? Int32.MaxValue;

            lock (snsSyncObj)
            {
                for (int k = sns.Count - 1; k >= 0; k--)
                {
                    SnDTO batch = sns[k];
                    // The serial criterion is compared against the entry's batch_serial field.
                    if (!string.IsNullOrWhiteSpace(filter.serial))
                    {
                        if (filter.serial != batch.batch_serial)
                        {
                            continue;
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(filter.product_gtin))
                    {
                        if (filter.product_gtin != batch.product_gtin)
                        {
                            continue;
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(filter.product_name))
                    {
                        if (filter.product_name != batch.product_name)
                        {
                            continue;
                        }
                    }

                    if (filter.parent_id != null)
                    {
                        if (filter.parent_id != batch.parent_id)
                        {
                            continue;
                        }
                    }

                    // Both sides are cast to int? so that two values of different types can be
                    // compared, with null matching only null.
                    if (filter.parent_type != null)
                    {
                        if ((int?)filter.parent_type != (int?)batch.parent_type)
                        {
                            continue;
                        }
                    }

                    if (filter.status != null)
                    {
                        if (filter.status != batch.status)
                        {
                            continue;
                        }
                    }

                    result.Add(batch);
                }
            }

            filteredCount = result.Count;

            var res = new List<SnDTO>();
            for (int k = i; k < result.Count && res.Count < j; k++)
                res.Add(result[k]);

            return res;
        }

        /// <summary>
        /// Returns every entry of the batch together with its count, through the out parameter.
        /// </summary>
        private static List<SnDTO> GetAllSnsByBatchID(int batchId, out long snsExistCount)
        {
            List<SnDTO> result = new List<SnDTO>();

            lock (snsSyncObj)
            {
                foreach (SnDTO sn in sns)
                {
                    if (sn.batch_id == batchId)
                    {
                        result.Add(sn);
                    }
                }
            }

            snsExistCount = result.Count;

            return result;
        }

        /// <summary>
        /// A null batch id counts nothing and returns 0.
        /// </summary>
        public static int GetSnsCountByBatchID(int? batchId)
        {
            int res = 0;

            lock (snsSyncObj)
            {
                if (batchId != null)
                {
                    foreach (SnDTO sn in sns)
                    {
                        if (sn.batch_id == batchId)
                        {
                            res++;
                        }
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Counts entries of the batch whose status is in statusList. A null batch id or a null
        /// list returns 0.
        /// </summary>
        public static int GetSnsCountByBatchID(int? batchId, List<int> statusList)
        {
            int res = 0;

            lock (snsSyncObj)
            {
                if (batchId != null && statusList != null)
                {
                    foreach (SnDTO sn in sns)
                    {
                        if (sn.batch_id == batchId && statusList.Contains(sn.status))
                        {
                            res++;
                        }
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Returns every entry with this GTIN together with its count. StartProduction uses it to
        /// gather serials already issued for the product.
        /// </summary>
        private static List<SnDTO> GetAllSnsByGTIN(string gtin, out long snsExistCount)
        {
            List<SnDTO> result = new List<SnDTO>();

            lock (snsSyncObj)
            {
                foreach (SnDTO sn in sns)
                {
                    if (sn.product_gtin == gtin)
                    {
                        result.Add(sn);
                    }
                }
            }

            snsExistCount = result.Count;
            return result;
        }

        /// <summary>
        /// Gives each entry the next id and stores it, all under one lock, so the ids in a block
        /// are consecutive.
        /// </summary>
        private static void CreateSeries(List<SnDTO> list)
        {
            lock (snsSyncObj)
            {
                foreach (SnDTO sn in list)
                {
                    lastSnID++;

                    sn.id = lastSnID;

                    sns.Add(sn);
                }
            }
        }

        /// <summary>
        /// Deletes the batch's entries whose status byte equals the given status.
        /// </summary>
        private static void RemoveAllSnsWith(int batchId, PackageStatus.eStatus status)
        {
            lock (snsSyncObj)
            {
                var l = new List<SnDTO>();
                foreach (SnDTO sn in sns)
                {
                    if (sn.batch_id == batchId && sn.status == (byte) status)
                    {
                        l.Add(sn);
                    }
                }
                // Removal happens in a second pass, because removing from sns while enumerating it
                // would throw InvalidOperationException.
                foreach (SnDTO sn in l)
                {
                    sns.Remove(sn);
                }
            }
        }

        /// <summary>
        /// Wrapper entries of all batches. wrappersSyncObj guards every access.
        /// </summary>
        private static readonly List<WrapperDTO> wrappers = new List<WrapperDTO>();

        private static readonly object wrappersSyncObj = new object();

        /// <summary>
        /// Returns a copy of the list taken under the lock, so callers can iterate it freely. The
        /// entries in it are still the shared objects.
        /// </summary>
        public static List<WrapperDTO> GetAllWrappers()
        {
            var res = new List<WrapperDTO>();

            lock (wrappersSyncObj)
            {
                res.AddRange(wrappers);
            }

            return res;
        }

        public static long GetWrapperCount()
        {
            lock (wrappersSyncObj)
            {
                return wrappers.Count;
            }
        }

        /// <summary>
        /// Gives each wrapper the next id and stores it. GenerateSerialsForWrappers relies on the
        /// ids being set before wrappers are assigned as parents.
        /// </summary>
        private static void CreateWrapperSeries(List<WrapperDTO> list)
        {
            lock (wrappersSyncObj)
            {
                foreach (WrapperDTO pack in list)
                {
                    lastWrapperID++;
                    pack.id = lastWrapperID;
                    wrappers.Add(pack);
                }
            }
        }

        /// <summary>
        /// Returns the first wrapper with this exact serial, or null.
        /// </summary>
        public static WrapperDTO GetWrapperBySerial(string serial)
        {
            WrapperDTO res = null;

            lock (wrappersSyncObj)
            {
                foreach (WrapperDTO wrp in wrappers)
                {
                    if (wrp.serial == serial)
                    {
                        res = wrp;
                        break;
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Returns the first wrapper with this id, or null when id is null or nothing matches.
        /// </summary>
        public static WrapperDTO GetWrapperByID(int? id)
        {
            WrapperDTO res = null;

            lock (wrappersSyncObj)
            {
                if (id != null)
                {
                    foreach (WrapperDTO wrp in wrappers)
                    {
                        if (wrp.id == id)
                        {
                            res = wrp;
                            break;
                        }
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Returns wrappers whose parent_id equals id. A null id gives an empty list.
        /// </summary>
        public static List<WrapperDTO> GetWrapperByParrentID(int? id)
        {
            List<WrapperDTO> result = new List<WrapperDTO>();

            lock (wrappersSyncObj)
            {
                if (id != null)
                {
                    foreach (WrapperDTO wrp in wrappers)
                    {
                        if (wrp.parent_id == id)
                        {
                            result.Add(wrp);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns wrappers whose id is in ids. A null list gives an empty result.
        /// </summary>
        public static List<WrapperDTO> GetWrapperByIDs(List<int> ids)
        {
            List<WrapperDTO> res = new List<WrapperDTO>();

            lock (wrappersSyncObj)
            {
                if (ids != null)
                {
                    foreach (WrapperDTO wrp in wrappers)
                    {
                        if (ids.Contains(wrp.id))
                        {
                            res.Add(wrp);
                        }
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Same as GetWrapperByParrentID but takes a non-null id.
        /// </summary>
        public static List<WrapperDTO> GetWrappersByParrentID(int id)
        {
            List<WrapperDTO> res = new List<WrapperDTO>();

            lock (wrappersSyncObj)
            {
                foreach (WrapperDTO wrp in wrappers)
                {
                    if (wrp.parent_id == id)
                    {
                        res.Add(wrp);
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Newest-first filtering and paging, with the same rules as GetSnsByFilter. There is no
        /// parent_type criterion here.
        /// </summary>
        public static List<WrapperDTO> GetWrappersByFilter(WrapperFilterDTO filter, out long filteredCount, int? skip = null,
            int? pageSize = null)
        {
            List<WrapperDTO> result = new List<WrapperDTO>();

            int i = skip ?? 0, j = pageSize ?? Int32.MaxValue;

            lock (wrappersSyncObj)
            {
                for (int k = wrappers.Count - 1; k >= 0; k--)
                {
                    WrapperDTO wrapper = wrappers[k];
                    // The serial criterion matches the wrapper's batch_serial, not its own serial.
                    if (!string.IsNullOrWhiteSpace(filter.serial))
                    {
                        if (filter.serial != wrapper.batch_serial)
                        {
                            continue;
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(filter.product_gtin))
                    {
                        if (filter.product_gtin != wrapper.product_gtin)
                        {
                            continue;
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(filter.product_name))
                    {
                        if (filter.product_name != wrapper.product_name)
                        {
                            continue;
                        }
                    }

                    if (filter.parent_id != null)
                    {
                        if (filter.parent_id != wrapper.parent_id)
                        {
                            continue;
                        }
                    }

                    if (filter.status != null)
                    {
                        if (filter.status != wrapper.status)
                        {
                            continue;
                        }
                    }

                    result.Add(wrapper);
                }
            }

            // filteredCount counts all matches before paging.
            filteredCount = result.Count;

            var res = new List<WrapperDTO>();
            for (int k = i; k < result.Count && res.Count < j; k++)
                res.Add(result[k]);

            return res;
        }

        /// <summary>
        /// When no wrapper matches, res is null and Remove finds nothing to remove.
        /// </summary>
        public static void DeleteWrapper(int? id)
        {
            WrapperDTO res = GetWrapperByID(id);

            lock (wrappersSyncObj)
            {
                wrappers.Remove(res);
            }
        }

        /// <summary>
        /// Returns a new list holding the batch's wrappers, which are the shared objects.
        /// GenerateSerialsForWrappers uses it to rebuild wrapperList.
        /// </summary>
        public static List<WrapperDTO> GetAllWrappersByBatchID(int batchId)
        {
            List<WrapperDTO> result = new List<WrapperDTO>();

            lock (wrappersSyncObj)
            {
                foreach (var wrapper in wrappers)
                {
                    if (wrapper.batch_id == batchId)
                    {
                        result.Add(wrapper);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// A null batch id returns 0.
        /// </summary>
        public static int GetWrappersCountByBatchID(int? batchId)
        {
            int res = 0;

            lock (wrappersSyncObj)
            {
                if (batchId != null)
                {
                    foreach (var wrapper in wrappers)
                    {
                        if (wrapper.batch_id == batchId)
                        {
                            res++;
                        }
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// statusList must not be null whenever batchId is set, because Contains is called on it
        /// for each wrapper of the batch.
        /// </summary>
        public static int GetWrappersCountByBatchID(int? batchId, List<int> statusList)
        {
            int res = 0;

            lock (wrappersSyncObj)
            {
                if (batchId != null)
                {
                    foreach (var wrapper in wrappers)
                    {
                        if (wrapper.batch_id == batchId && statusList.Contains(wrapper.status))
                        {
                            res++;
                        }
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Deletes the batch's wrappers with the given status, collecting them first and removing
        /// them in a second pass.
        /// </summary>
        private static void RemoveAllWrappersWith(int batchId, PackageStatus.eStatus status)
        {
            lock (wrappersSyncObj)
            {
                var l = new List<WrapperDTO>();
                foreach (var wrapper in wrappers)
                {
                    if (wrapper.batch_id == batchId && wrapper.status == (byte)status)
                    {
                        l.Add(wrapper);
                    }
                }
                foreach (WrapperDTO wrapper in l)
                {
                    wrappers.Remove(wrapper);
                }
            }
        }

        /// <summary>
        /// Case entries of all batches. casesSyncObj guards every access.
        /// </summary>
        private static readonly List<CaseDTO> cases = new List<CaseDTO>();

        private static readonly object casesSyncObj = new object();

        /// <summary>
        /// Returns a copy taken under the lock. GenerateSerialsForCases reads existing serials from
        /// it.
        /// </summary>
        private static List<CaseDTO> GetAllCases()
        {
            var res = new List<CaseDTO>();

            lock (casesSyncObj)
            {
                res.AddRange(cases);
            }

            return res;
        }

        /// <summary>
        /// Count read under the case lock.
        /// </summary>
        public static long GetCasesCount()
        {
            lock (casesSyncObj)
            {
                return cases.Count;
            }
        }

        /// <summary>
        /// Gives each case the next id and stores it, so the ids exist before cases become parents.
        /// </summary>
        private static void CreateCaseSeries(List<CaseDTO> list)
        {
            lock (casesSyncObj)
            {
                foreach (CaseDTO pack in list)
                {
                    lastCaseID++;
                    pack.id = lastCaseID;
                    cases.Add(pack);
                }
            }
        }

        /// <summary>
        /// Returns the first case with this exact serial, or null.
        /// </summary>
        public static CaseDTO GetCaseBySerial(string serial)
        {
            CaseDTO res = null;

            lock (casesSyncObj)
            {
                foreach (CaseDTO cs in cases)
                {
                    if (cs.serial == serial)
                    {
                        res = cs;
                        break;
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Returns the cases whose parent_id equals id.
        /// </summary>
        public static List<CaseDTO> GetCasesByParrentID(int id)
        {
            List<CaseDTO> res = new List<CaseDTO>();

            lock (casesSyncObj)
            {
                foreach (CaseDTO cs in cases)
                {
                    if (cs.parent_id == id)
                    {
                        res.Add(cs);
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Returns the first case with this id, or null when id is null or nothing matches.
        /// </summary>
        public static CaseDTO GetCaseByID(int? id)
        {
            CaseDTO res = null;

            lock (casesSyncObj)
            {
                if (id != null)
                {
                    foreach (CaseDTO cs in cases)
                    {
                        if (cs.id == id)
                        {
                            res = cs;
                            break;
                        }
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Returns cases whose id is in ids. A null list gives an empty result.
        /// </summary>
        public static List<CaseDTO> GetCaseByIDs(List<int> ids)
        {
            List<CaseDTO> res = new List<CaseDTO>();

            lock (casesSyncObj)
            {
                if (ids != null)
                {
                    foreach (CaseDTO cs in cases)
                    {
                        if (ids.Contains(cs.id))
                        {
                            res.Add(cs);
                        }
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Newest-first filtering and paging. The serial criterion matches batch_serial, and
        /// filteredCount is taken before paging.
        /// </summary>
        public static List<CaseDTO> GetCasesByFilter(CaseFilterDTO filter, out long filteredCount, int? skip = null, int? pageSize = null)
        {
            List<CaseDTO> result = new List<CaseDTO>();

            int i = skip ?? 0, j = pageSize ?? Int32.MaxValue;

            lock (casesSyncObj)
            {
                for (int k = cases.Count - 1; k >= 0; k--)
                {
                    CaseDTO box = cases[k];

                    if (!string.IsNullOrWhiteSpace(filter.serial))
                    {
                        if (filter.serial != box.batch_serial)
                        {
                            continue;
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(filter.product_gtin))
                    {
                        if (filter.product_gtin != box.product_gtin)
                        {
                            continue;
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(filter.product_name))
                    {
                        if (filter.product_name != box.product_name)
                        {
                            continue;
                        }
                    }

                    if (filter.parent_id != null)
                    {
                        if (filter.parent_id != box.parent_id)
                        {
                            continue;
                        }
                    }

                    if (filter.status != null)
                    {
                        if (filter.status != box.status)
                        {
                            continue;
                        }
                    }

                    result.Add(box);
                }
            }

            filteredCount = result.Count;

            var res = new List<CaseDTO>();
            for (int k = i; k < result.Count && res.Count < j; k++)
                res.Add(result[k]);

            return res;
        }

        /// <summary>
        /// When no case matches, res is null and nothing is removed.
        /// </summary>
        public static void DeleteCases(int? id)
        {
            CaseDTO res = GetCaseByID(id);

            lock (casesSyncObj)
            {
                cases.Remove(res);
            }
        }

        /// <summary>
        /// Returns a new list of the batch's cases, which are the shared objects.
        /// GenerateSerialsForCases uses it to rebuild caseList.
        /// </summary>
        private static List<CaseDTO> GetAllCasesByBatchID(int batchId)
        {
            List<CaseDTO> result = new List<CaseDTO>();

            lock (casesSyncObj)
            {
                foreach (var cs in cases)
                {
                    if (cs.batch_id == batchId)
                    {
                        result.Add(cs);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// A null batch id returns 0.
        /// </summary>
        public static int GetCasesCountByBatchID(int? batchId)
        {
            int res = 0;

            lock (casesSyncObj)
            {
                if (batchId != null)
                {
                    foreach (var cs in cases)
                    {
                        if (cs.batch_id == batchId)
                        {
                            res++;
                        }
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// statusList must not be null whenever batchId is set.
        /// </summary>
        public static int GetCasesCountByBatchID(int? batchId, List<int> statusList)
        {
            int res = 0;

            lock (casesSyncObj)
            {
                if (batchId != null)
                {
                    foreach (var cs in cases)
                    {
                        if (cs.batch_id == batchId && statusList.Contains(cs.status))
                        {
                            res++;
                        }
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Deletes the batch's cases with the given status, collecting them first so that the list
        /// is not changed while it is being enumerated.
        /// </summary>
        private static void RemoveAllCasesWith(int batchId, PackageStatus.eStatus status)
        {
            lock (casesSyncObj)
            {
                var casesToRemove = new List<CaseDTO>();
                foreach (var cs in cases)
                {
                    if (cs.batch_id == batchId && cs.status == (byte)status)
                    {
                        casesToRemove.Add(cs);
                    }
                }
                foreach (var cs in casesToRemove)
                {
                    cases.Remove(cs);
                }
            }
        }

        /// <summary>
        /// Pallet entries of all batches. palletsSyncObj guards the pallet list in most members.
        /// </summary>
        private static readonly List<PalletDTO> pallets = new List<PalletDTO>();

        private static readonly object palletsSyncObj = new object();

        /// <summary>
        /// Returns a copy taken under the lock. GenerateSerialsForPallets reads existing serials
        /// from it.
        /// </summary>
        public static List<PalletDTO> GetAllPallets()
        {
            var res = new List<PalletDTO>();

            lock (palletsSyncObj)
            {
                res.AddRange(pallets);
            }

            return res;
        }

        /// <summary>
        /// Count read under the pallet lock.
        /// </summary>
        public static long GetPalletCount()
        {
            lock (palletsSyncObj)
            {
                return pallets.Count;
            }
        }

        /// <summary>
        /// Gives each pallet the next id and stores it, so the ids exist before pallets become
        /// parents of cases.
        /// </summary>
        private static void CreatePalletsSeries(List<PalletDTO> list)
        {
            lock (palletsSyncObj)
            {
                foreach (PalletDTO pack in list)
                {
                    lastPalletID++;
                    pack.id = lastPalletID;
                    pallets.Add(pack);
                }
            }
        }

        /// <summary>
        /// Returns the first pallet with this exact serial, or null.
        /// </summary>
        public static PalletDTO GetPalletBySerial(string serial)
        {
            PalletDTO res = null;

            lock (casesSyncObj)
            {
                foreach (PalletDTO pl in pallets)
                {
                    if (pl.serial == serial)
                    {
                        res = pl;
                        break;
                    }
                }
            }
            
            return res;
        }

        /// <summary>
        /// Returns the first pallet with this id, or null when id is null or nothing matches.
        /// </summary>
        public static PalletDTO GetPalletByID(int? id)
        {
            PalletDTO res = null;

            lock (casesSyncObj)
            {
                if (id != null) {
                    foreach (PalletDTO pl in pallets)
                    {
                        if (pl.id == id)
                        {
                            res = pl;
                            break;
                        }
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Returns a new list of the batch's pallets, which are the shared objects.
        /// GenerateSerialsForPallets uses it to rebuild palletList.
        /// </summary>
        private static List<PalletDTO> GetAllPalletsByBatchID(int batchId)
        {
            List<PalletDTO> result = new List<PalletDTO>();

            lock (palletsSyncObj)
            {
                foreach (var playlet in pallets)
                {
                    if (playlet.batch_id == batchId)
                    {
                        result.Add(playlet);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// A null batch id returns 0.
        /// </summary>
        public static int GetPalletsCountByBatchID(int? batchId)
        {
            int res = 0;

            lock (palletsSyncObj)
            {
                if (batchId != null)
                {
                    foreach (var playlet in pallets)
                    {
                        if (playlet.batch_id == batchId)
                        {
                            res++;
                        }
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// statusList must not be null whenever batchId is set.
        /// </summary>
        public static int GetPalletsCountByBatchID(int? batchId, List<int> statusList)
        {
            int res = 0;

            lock (palletsSyncObj)
            {
                if (batchId != null)
                {
                    foreach (var playlet in pallets)
                    {
                        if (playlet.batch_id == batchId && statusList.Contains(playlet.status))
                        {
                            res++;
                        }
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// When no pallet matches, res is null and nothing is removed.
        /// </summary>
        public static void DeletePallet(int? id)
        {
            PalletDTO res = GetPalletByID(id);

            lock (palletsSyncObj)
            {
                pallets.Remove(res);
            }
        }

        /// <summary>
        /// Newest-first filtering and paging. Unlike the other filters, pallets have no parent
        /// criterion, and filteredCount is taken before paging.
        /// </summary>
        public static List<PalletDTO> GetPalletsByFilter(PalletFilterDTO filter, out long filteredCount, int? skip = null,
            int? pageSize = null)
        {
            List<PalletDTO> result = new List<PalletDTO>();

            int i = skip ?? 0, j = pageSize ?? Int32.MaxValue;

            lock (palletsSyncObj)
            {
                for (int k = pallets.Count - 1; k >= 0; k--)
                {
                    PalletDTO pallet = pallets[k];
                    if (!string.IsNullOrWhiteSpace(filter.serial))
                    {
                        if (filter.serial != pallet.batch_serial)
                        {
                            continue;
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(filter.product_gtin))
                    {
                        if (filter.product_gtin != pallet.product_gtin)
                        {
                            continue;
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(filter.product_name))
                    {
                        if (filter.product_name != pallet.product_name)
                        {
                            continue;
                        }
                    }

                    if (filter.status != null)
                    {
                        if (filter.status != pallet.status)
                        {
                            continue;
                        }
                    }

                    result.Add(pallet);
                }
            }

            filteredCount = result.Count;

            var res = new List<PalletDTO>();
            for (int k = i; k < result.Count && res.Count < j; k++)
                res.Add(result[k]);

            return res;
        }

        /// <summary>
        /// Deletes the batch's pallets with the given status, using two passes.
        /// </summary>
        private static void RemoveAllPalletsWith(int batchId, PackageStatus.eStatus status)
        {
            lock (palletsSyncObj)
            {
                var l = new List<PalletDTO>();
                foreach (var pallet in pallets)
                {
                    if (pallet.batch_id == batchId && pallet.status == (byte)status)
                    {
                        l.Add(pallet);
                    }
                }
                foreach (var pallet in l)
                {
                    pallets.Remove(pallet);
                }
            }
        }

        /// <summary>
        /// Creates amount new unique serials for the batch. It stores them in blocks, appends each
        /// block to the packing queue and updates progress as it goes.
        /// </summary>
        private static bool GenerateSns(DateTime now, ProductionDTO productionDto, BatchDTO batchDto,
            HashSet<string> snsSerials, long amount)
        {
            UpdateProductionStatus(productionDto, ProductionStatus.eStatus.Generation);

            var list = new List<SnDTO>();

            // A null unassigned count becomes 0 before it is incremented once per new serial.
            productionDto.sn_unassigned = productionDto.sn_unassigned ?? 0;

            string prefix = string.Empty, postfix = string.Empty;

            if (!string.IsNullOrEmpty(productionDto.sn_prefix))
            {
                prefix = productionDto.sn_prefix;
            }

            if (!string.IsNullOrEmpty(productionDto.sn_postfix))
            {
                postfix = productionDto.sn_postfix;
            }

            // The random part fills what prefix and postfix leave of 13 characters. For example, a
            // 2-character prefix and a 1-character postfix leave 10 random characters.
            int serialLength = 13 - prefix.Length - postfix.Length;
            // Block size: 1 below 100 serials, otherwise one hundredth of the amount. For example,
            // 250 serials give blocks of 2.
            long s = (amount < 100) ? 1 : (amount / 100);
            int msCount = 0;
            for (long i = 0; i < amount; i++)
            {
                string serial;

                // A serial is drawn again until it is not in snsSerials, so it repeats neither
                // existing serials nor ones made earlier in this call.
                do
                {
                    serial = prefix + RandomGenerator.GetUniqueKey(serialLength, productionDto.alphabet, productionDto.letters) + postfix;

                } while (snsSerials.Contains(serial));

                var sn = new SnDTO
                {
                    serial = serial,
                    date = now,
                    batch_id = batchDto.batch_id,
                    status = (byte)SnStatus.eStatus.New,
                    product_gtin = productionDto.product_gtin,
                    requested = false
                };

                productionDto.sn_unassigned = productionDto.sn_unassigned + 1;

                list.Add(sn);

                // Adding the serial at once prevents a later draw in the same call from producing
                // it again.
                snsSerials.Add(serial);

                // A block is flushed whenever i is a multiple of s. With s = 2 that happens at i =
                // 0, 2, 4 and so on, so the first flush holds one serial and later flushes hold
                // two.
                if ((i % s) == 0)
                {
                    CreateSeries(list);
                    // The flushed block goes to the packing queue in generation order.
                    snList.AddRange(list);

                    // Progress assumes a full block of s per flush. For example, with 250 serials
                    // the first flush gives 2 / 250 × 100 = 0.8, which is truncated to 0.
                    msCount += (int)s;
                    var progressVal = (int)((double)msCount/(double)amount*100.0);

                    productionDto.progress = (short)progressVal;
                    list.Clear();
                }
            }

            // Serials made after the last flush are stored here and progress is set to 100. For
            // example, with 250 serials the one made at i = 249 ends up here.
            if (list.Count > 0)
            {
                CreateSeries(list);
                productionDto.progress = 100;
                list.Clear();
            }
            
            return true;
        }

        /// <summary>
        /// Dispatches each level to its generator, in list order. Cases count the wrappers made
        /// before them, and pallets count cases or wrappers, so the stored level lists keep
        /// wrappers before cases before pallets.
        /// </summary>
        private static void GenerateAggregationSerials(List<AggregationLevel> levels, ProductionDTO productionDto,
            BatchDTO batchDto)
        {
            foreach (var level in levels)
            {
                switch ((AggregationLevels.eLevels) level.Level)
                {
                    case AggregationLevels.eLevels.Wrapper:
                        GenerateSerialsForWrappers(level, productionDto, batchDto);
                        break;

                    case AggregationLevels.eLevels.Case:
                        GenerateSerialsForCases(level, productionDto, batchDto);
                        break;

                    case AggregationLevels.eLevels.Pallet:
                        GenerateSerialsForPallets(level, productionDto, batchDto);
                        break;
                }
            }
        }

        /// <summary>
        /// Serial queue consumed by the packing loop. StartProduction replaces it with a new list
        /// for each order.
        /// </summary>
        private static volatile List<SnDTO> snList;

        /// <summary>
        /// Wrapper queue for the current order. It is replaced at start and again after generation
        /// with the batch's stored wrappers.
        /// </summary>
        private static volatile List<WrapperDTO> wrapperList;

        /// <summary>
        /// One shared generator, seeded from the current month, year and minute parsed as an
        /// integer. Processes started in the same minute of the same month therefore get the same
        /// sequence.
        /// </summary>
        private static readonly Random rnd = new Random(Convert.ToInt32(DateTime.Now.ToString("MMyyyymm")));

        /// <summary>
        /// Set by GenerateSerialsForWrappers. It tells the packing loop to fill wrappers and to put
        /// wrappers rather than serials into cases.
        /// </summary>
        private static volatile bool aggregateToWrappers;

        /// <summary>
        /// Set by GenerateSerialsForCases. It lets the packing loop fill cases.
        /// </summary>
        private static volatile bool aggregateToCases;

        /// <summary>
        /// Set by GenerateSerialsForPallets. It lets the packing loop fill pallets.
        /// </summary>
        private static volatile bool aggregateToPallets;

        /// <summary>
        /// Creates enough wrappers for the ordered serials plus the extra percentage. It stores
        /// them, loads them into wrapperList and records wrapper amount, size and the OK count on
        /// the production.
        /// </summary>
        private static void GenerateSerialsForWrappers(AggregationLevel level, ProductionDTO productionDto, BatchDTO batchDto)
        {
            // Throws if handed any level other than Wrapper, so the caller's dispatch and this
            // method must agree.
            if (level.Level != (int)AggregationLevels.eLevels.Wrapper)
            {
                throw new Exception("Wrong aggregation level for WRAPPER");
            }

            aggregateToWrappers = true;

            // Wrappers needed to hold the ordered serials, rounded up, with a child count of 0
            // throwing DivideByZeroException. For example, 100 serials at 4 per wrapper give 25.
            decimal wrappersAmount = Math.Ceiling(productionDto.sn_amount/(decimal) level.ChildCount);

            if (productionDto.sn_extra != null)
            {
                if (productionDto.sn_extra > 0)
                {
                    // The extra percentage is applied to the wrapper count, rounded half to even
                    // and at least 1. For example, 10% of 25 is 2.5, which rounds to 2, for 27
                    // wrappers in total.
                    double calculatedResult = Math.Round((double)productionDto.sn_extra * (double)wrappersAmount / 100.0);
                    if (calculatedResult < 1.0)
                    {
                        calculatedResult = 1;
                    }
                    wrappersAmount += (int)calculatedResult;
                }
            }

            // Serials of every stored wrapper, across all batches, are collected so that a new
            // SSCC never repeats one.
            var existingWrappers = GetAllWrappers();
            var existingWrappersSerials = new HashSet<string>();
            if (existingWrappers != null)
            {
                foreach (var wrapper in existingWrappers)
                {
                    existingWrappersSerials.Add(wrapper.serial);
                }
            }

            // The int counter is compared with the decimal amount, which already holds a whole
            // number after Math.Ceiling.
            for (int i = 0; i < wrappersAmount; i++)
            {
                string serial;

                do
                {
                    // A new code is requested from SSCC18 with the settings' prefix until it
                    // differs from every known wrapper serial.
                    serial = SSCC18.GetSSCC(settingsDto.gs1_prefix);
                } while (existingWrappersSerials.Contains(serial));

                var wrapper = new WrapperDTO
                {
                    create_date = productionDto.create_date,
                    serial = serial,
                    batch_id = batchDto.batch_id,
                    status = (byte)WrapperStatus.eStatus.New,
                    production_id = productionDto.id,
                    size = level.ChildCount
                };

                // wrapperList is the fresh list StartProduction created for this order, so it
                // holds only the new wrappers at this point.
                wrapperList.Add(wrapper);

                existingWrappersSerials.Add(serial);
            }

            // Assigns ids and stores the new wrappers. The objects in wrapperList get their ids in
            // place.
            CreateWrapperSeries(wrapperList);

            // Reloads the queue with all of the batch's stored wrappers. These are the same
            // objects, now carrying ids.
            wrapperList = GetAllWrappersByBatchID(batchDto.batch_id);

            // The amount recorded is what was actually stored for the batch, including the extra
            // wrappers.
            productionDto.wrapper_amount = wrapperList != null ? wrapperList.Count : 0;
            productionDto.wrapper_ok = 0;
            productionDto.wrapper_size = level.ChildCount;
        }

        /// <summary>
        /// Case queue for the current order, replaced at start and again after generation.
        /// </summary>
        private static volatile List<CaseDTO> caseList;

        /// <summary>
        /// Pallet queue for the current order, replaced at start and again after generation.
        /// </summary>
        private static volatile List<PalletDTO> palletList;

        /// <summary>
        /// Creates enough cases for the wrappers made just before, or for the ordered serials when
        /// no wrappers exist. It stores them and loads them into caseList.
        /// </summary>
        private static void GenerateSerialsForCases(AggregationLevel level, ProductionDTO productionDto, BatchDTO batchDto)
        {
            if (level.Level != (int) AggregationLevels.eLevels.Case)
            {
                throw new Exception("Wrong aggregation level for CASE");
            }

            aggregateToCases = true;

            int childCount;
            PackageType.eType childPackageType;

            // wrapperList was reset to an empty list when the order started, so without a wrapper
            // level the ordered serial count is used instead.
            if (wrapperList != null && wrapperList.Count > 0)
            {
                childCount = wrapperList.Count;
                childPackageType = PackageType.eType.Wrapper;
            }
            else
            {
                childCount = productionDto.sn_amount;
                childPackageType = PackageType.eType.Packet;
            }

            // Cases needed, rounded up. For example, 27 wrappers at 2 per case give 14. With 10%
            // extra, Math.Round(1.4) = 1 is added, for 15 in total.
            decimal casesAmount = Math.Ceiling(childCount / (decimal) level.ChildCount);

            if (productionDto.sn_extra != null)
            {
                if (productionDto.sn_extra > 0)
                {
                    double calculatedResult = Math.Round((double)productionDto.sn_extra * (double)casesAmount / 100.0);
                    if (calculatedResult < 1.0)
                    {
                        calculatedResult = 1;
                    }
                    casesAmount += (int)calculatedResult;
                }
            }

            var existingCases = GetAllCases();
            var existingCasesSerials = new HashSet<string>();
            if (existingCases != null)
            {
                foreach (var caseDto in existingCases)
                {
                    existingCasesSerials.Add(caseDto.serial);
                }
            }

            for (int i = 0; i < casesAmount; i++)
            {
                string serial;

                do
                {
                    serial = SSCC18.GetSSCC(settingsDto.gs1_prefix);
                } while (existingCasesSerials.Contains(serial));

                // child_type records whether this case holds wrappers or serials, depending on the
                // branch chosen above.
                var box = new CaseDTO
                {
                    create_date = productionDto.create_date,
                    child_type = (byte) childPackageType,
                    serial = serial,
                    batch_id = batchDto.batch_id,
                    status = (byte) BoxStatus.eStatus.New,
                    production_id = productionDto.id,
                    size = level.ChildCount
                };

                caseList.Add(box);

                existingCasesSerials.Add(serial);
            }

            // Assigns ids and stores the new cases, the same objects that are in caseList.
            CreateCaseSeries(caseList);

            // Reloads the queue with all of the batch's stored cases.
            caseList = GetAllCasesByBatchID(batchDto.batch_id);

            productionDto.case_size = level.ChildCount;
            productionDto.case_amount = caseList != null ? caseList.Count : 0;
            productionDto.case_ok = 0;
        }

        /// <summary>
        /// Creates pallets for the cases, or for the wrappers when no cases exist, or for none at
        /// all. It stores them and loads them into palletList.
        /// </summary>
        private static void GenerateSerialsForPallets(AggregationLevel level, ProductionDTO productionDto, BatchDTO batchDto)
        {
            if (level.Level != (int) AggregationLevels.eLevels.Pallet)
            {
                throw new Exception("Wrong aggregation level for PALLET");
            }

            aggregateToPallets = true;

            // Pallets needed, rounded up, using decimal division. For example, 15 cases at 4 per
            // pallet give 3.75, which becomes 4. With 10% extra, Math.Round(0.4) = 0 is raised to
            // 1, for 5 in total.
            decimal palletsAmount = Math.Ceiling((decimal)
                ((caseList != null && caseList.Count > 0)
                    ? caseList.Count
                    : (wrapperList != null && wrapperList.Count > 0)
                        ? wrapperList.Count
                        : 0)/level.ChildCount
                );

            if (productionDto.sn_extra != null)
            {
                if (productionDto.sn_extra > 0)
                {
                    double calculatedResult = Math.Round((double)productionDto.sn_extra * (double)palletsAmount / 100.0);
                    if (calculatedResult < 1.0)
                    {
                        calculatedResult = 1;
                    }
                    palletsAmount += (int)calculatedResult;
                }
            }

            var existingPallets = GetAllPallets();
            var existingPalletsSerials = new HashSet<string>();
            if (existingPallets != null)
            {
                foreach (var pallet in existingPallets)
                {
                    existingPalletsSerials.Add(pallet.serial);
                }
            }

            for (int i = 0; i < palletsAmount; i++)
            {
                string serial;

                do
                {
                    serial = SSCC18.GetSSCC(settingsDto.gs1_prefix);
                } while (existingPalletsSerials.Contains(serial));

                var pallet = new PalletDTO
                {
                    create_date = productionDto.create_date,
                    child_type = (byte) AggregationLevels.eLevels.Case,
                    serial = serial,
                    status = (byte) PalletStatus.eStatus.New,
                    batch_id = batchDto.batch_id,
                    production_id = productionDto.id,
                    size = level.ChildCount
                };

                palletList.Add(pallet);

                existingPalletsSerials.Add(serial);
            }

            // Assigns ids and stores the new pallets before the queue is rebuilt from the store.
            CreatePalletsSeries(palletList);

            // Reloads the queue with all of the batch's stored pallets.
            palletList = GetAllPalletsByBatchID(batchDto.batch_id);

            productionDto.pallet_amount = palletList != null ? palletList.Count : 0;
            productionDto.pallet_ok = 0;
            productionDto.pallet_size = level.ChildCount;
        }
        #endregion Demo

        #region Properties
        /// <summary>
        /// Uses the NotifierUrl app setting when present. Otherwise it builds a URL on port 8112
        /// from the IPv4 address that Utilities.GetIPAddress returns.
        /// </summary>
        public string NotifierUrl
        {
            get
            {
                return ConfigurationManager.AppSettings["NotifierUrl"] ??
                       string.Format("http://{0}:8112/signalr", Utilities.GetIPAddress(AddressFamily.InterNetwork));
            }
        }
        /// <summary>
        /// Uses the ScannerUrl app setting when present, otherwise a localhost URL on port 8111.
        /// </summary>
        public string ScannerUrl
        {
            get { return ConfigurationManager.AppSettings["ScannerUrl"] ?? "http://localhost:8111/signalr"; }
        }
        /// <summary>
        /// Session of the current HTTP request, so it is only usable while a request is being
        /// handled.
        /// </summary>
        public HttpSessionState SharedSession { get { return System.Web.HttpContext.Current.Session; } }
        /// <summary>
        /// Reads and writes the session entry "User". The as cast gives null when the entry is
        /// missing or holds another type.
        /// </summary>
        public UserDTO CurrentUser { get { return SharedSession["User"] as UserDTO; } set { SharedSession["User"] = value; } }
        #endregion

        #region Urls
        /// <summary>
        /// Link to the View action of the Batch controller for this id.
        /// </summary>
        public string GetUrlForBatch(int id)
        {
            return Url.Action("View", "Batch", new { id });
        }
        /// <summary>
        /// Maps the number to a PackageType member and uses that member's name as the controller
        /// name.
        /// </summary>
        public string GetUrlForPackage(int type, int id)
        {
            // FirstOrDefault returns default(PackageType.eType), the value 0, when no member has
            // the given number, so an unknown type falls back to that value's name.
            PackageType.eType item = Enum.GetValues(typeof(PackageType.eType)).Cast<PackageType.eType>().FirstOrDefault(x => (int)x == type);
            return Url.Action("View", item.ToString(), new { id = id });
        }
        #endregion

        #region Services
        /// <summary>
        /// Disposables registered by derived controllers. Dispose releases them when the controller
        /// is disposed.
        /// </summary>
        private readonly List<IDisposable> services = new List<IDisposable>();

        protected void AddService(IDisposable s)
        {
            services.Add(s);
        }

        /// <summary>
        /// Disposes every registered service before the base controller, ignoring exceptions so
        /// that one failing service does not stop the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            foreach (var s in services)
            {
                try
                {
                    s.Dispose();
                }
                catch { }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region CheckUser
        /// <summary>
        /// Returns true when a user is stored in the session, and sets res to defaultAction or, if
        /// that is null, to the default view. Otherwise res becomes the logout redirect.
        /// </summary>
        public bool CheckUser(out ActionResult res, ActionResult defaultAction = null)
        {
            bool result = false;
            if (CurrentUser != null)
            {
                result = true;
                res = defaultAction ?? View();
            }
            else
            {
                res = Exit();
            }
            return result;
        }

        /// <summary>
        /// Redirects to the Logout action of the Login controller with an empty rd value.
        /// </summary>
        public ActionResult Exit()
        {
            return RedirectToAction("Logout", "Login", new { rd = "" });
        }
        #endregion CheckUser

        #region CheckLicense
        /// <summary>
        /// Performs no check and returns true in every case.
        /// </summary>
        public bool CheckLicense()
        {
            bool result = true;

            return result;
        }
        #endregion CheckLicense

        #region PackageStatusList
        /// <summary>
        /// Fills ViewBag.statusList with a leading item that has text but no Value, followed by
        /// every package status in ascending numeric order, as Enum.GetValues returns them.
        /// </summary>
        protected void PopulatePackageStatusList()
        {
            var items = new List<SelectListItem>
            {
                new SelectListItem { Text = "<Любой>" }
            };
            // Each value is the status number as a string, and each text comes from
            // PackageStatus.Description.
            Enum.GetValues(typeof(PackageStatus.eStatus)).Cast<PackageStatus.eStatus>().ToList().ForEach(x =>
            {
                items.Add(new SelectListItem
                {
                    Value = ((int)x).ToString(),
                    Text = PackageStatus.Description(x)
                });
            });
            // PopulateBatchStatusList and PopulateProductionStatusList write the same ViewBag key,
            // so whichever runs last decides the list.
            ViewBag.statusList = items;
        }
        #endregion PackageStatusList

        #region EventTypeList
        /// <summary>
        /// Event type filter list: a text-only leading item, then the Info, Terminal and Warning
        /// types with their numeric values.
        /// </summary>
        protected void PopulateEventTypeList()
        {
            List<SelectListItem> items = new List<SelectListItem>
            {
                new SelectListItem { Text = "<Любой>" },
                new SelectListItem { Text = EventType.Description(EventType.eType.Info), Value = ((int)EventType.eType.Info).ToString() },
                new SelectListItem { Text = EventType.Description(EventType.eType.Terminal), Value = ((int)EventType.eType.Terminal).ToString() },
                new SelectListItem { Text = EventType.Description(EventType.eType.Warning), Value = ((int)EventType.eType.Warning).ToString() },
            };

            ViewBag.eventTypeList = items;
        }
        #endregion EventTypeList

        #region BatchStatusList
        /// <summary>
        /// Same pattern as the package list but with every batch status, written to
        /// ViewBag.statusList.
        /// </summary>
        protected void PopulateBatchStatusList()
        {
            var items = new List<SelectListItem>
            {
                new SelectListItem { Text = "<Любой>" }
            };
            Enum.GetValues(typeof(BatchStatus.eStatus)).Cast<BatchStatus.eStatus>().ToList().ForEach(x =>
            {
                items.Add(new SelectListItem
                {
                    Value = ((int)x).ToString(),
                    Text = BatchStatus.Description(x)
                });
            });
            ViewBag.statusList = items;
        }
        #endregion

        #region ProductionStatusList
        /// <summary>
        /// Production status filter list written to ViewBag.statusList. It holds a text-only
        /// leading item and nine chosen statuses in a fixed order, rather than every enum value.
        /// </summary>
        protected void PopulateProductionStatusList()
        {
            List<SelectListItem> items = new List<SelectListItem>
            {
                new SelectListItem { Text = "<Любой>" },
                new SelectListItem { Text = ProductionStatus.Description(ProductionStatus.eStatus.New), Value = ((int)ProductionStatus.eStatus.New).ToString() },
                new SelectListItem { Text = ProductionStatus.Description(ProductionStatus.eStatus.Updated), Value = ((int)ProductionStatus.eStatus.Updated).ToString() },
                new SelectListItem { Text = ProductionStatus.Description(ProductionStatus.eStatus.Interrupted), Value = ((int)ProductionStatus.eStatus.Interrupted).ToString() },
                new SelectListItem { Text = ProductionStatus.Description(ProductionStatus.eStatus.Starting), Value = ((int)ProductionStatus.eStatus.Starting).ToString() },
                new SelectListItem { Text = ProductionStatus.Description(ProductionStatus.eStatus.Done), Value = ((int)ProductionStatus.eStatus.Done).ToString() },
                new SelectListItem { Text = ProductionStatus.Description(ProductionStatus.eStatus.Generation), Value = ((int)ProductionStatus.eStatus.Generation).ToString() },
                new SelectListItem { Text = ProductionStatus.Description(ProductionStatus.eStatus.InProgress), Value = ((int)ProductionStatus.eStatus.InProgress).ToString() },
                new SelectListItem { Text = ProductionStatus.Description(ProductionStatus.eStatus.Failed), Value = ((int)ProductionStatus.eStatus.Failed).ToString() },
                new SelectListItem { Text = ProductionStatus.Description(ProductionStatus.eStatus.Restarting), Value = ((int)ProductionStatus.eStatus.Restarting).ToString() }
            };
            ViewBag.statusList = items;
        }
        #endregion

        #region OperationList
        /// <summary>
        /// Comparison operator choices for filters: equals, greater than and less than, each with
        /// the same text and value.
        /// </summary>
        protected void PopulateOperationList()
        {
            var res = new List<SelectListItem> { new SelectListItem { Text = "=", Value = "=" }, new SelectListItem { Text = ">", Value = ">" }, new SelectListItem { Text = "<", Value = "<" } };
            ViewBag.operationList = res;
        }
        #endregion OperationList

        #region RegistrationTypeList
        /// <summary>
        /// Every document type, in ascending numeric order, with no leading item, written to
        /// ViewBag.registrationType.
        /// </summary>
        protected void PopulateRegistrationTypeList()
        {
            var items = new List<SelectListItem>();
            Enum.GetValues(typeof(FnsDocumentType.eType)).Cast<FnsDocumentType.eType>().ToList().ForEach(x =>
            {
                items.Add(new SelectListItem
                {
                    Value = ((int)x).ToString(),
                    Text = FnsDocumentType.Description(x)
                });
            });
            ViewBag.registrationType = items;
        }
        #endregion RegistrationTypeList

        #region ControlTypeList
        /// <summary>
        /// The Bank and Unit control types, without a leading item, written to ViewBag.controlType.
        /// </summary>
        protected void PopulateControlTypeList()
        {
            var items = new List<SelectListItem>
            {
                new SelectListItem { Text = ControlType.Description(ControlType.eType.Bank), Value = ((int)ControlType.eType.Bank).ToString() },
                new SelectListItem { Text = ControlType.Description(ControlType.eType.Unit), Value = ((int)ControlType.eType.Unit).ToString() }
            };
            ViewBag.controlType = items;
        }
        #endregion ControlTypeList

        #region ControlTypeListForFilter
        /// <summary>
        /// The same two control types with a text-only leading item. It writes the same
        /// ViewBag.controlType key as PopulateControlTypeList, so the later call wins.
        /// </summary>
        protected void PopulateControlTypeListForFilter()
        {
            var items = new List<SelectListItem>
            {
                new SelectListItem{ Text = "<Любой>"},
                new SelectListItem { Text = ControlType.Description(ControlType.eType.Bank), Value = ((int)ControlType.eType.Bank).ToString() },
                new SelectListItem { Text = ControlType.Description(ControlType.eType.Unit), Value = ((int)ControlType.eType.Unit).ToString() }
            };
            ViewBag.controlType = items;
        }
        #endregion ControlTypeListForFilter

        #region RepackSrcTypeListForFilter
        /// <summary>
        /// Source package types Packet, Wrapper and Case with a text-only leading item, written to
        /// ViewBag.repackSrcTypeForFilter.
        /// </summary>
        protected void PopulateWarehouseSrcTypeListForFilter()
        {
            var items = new List<SelectListItem>
            {
                new SelectListItem{ Text = "<Любой>"},
                new SelectListItem { Text = PackageType.Description(PackageType.eType.Packet), Value = ((int)PackageType.eType.Packet).ToString() },
                new SelectListItem { Text = PackageType.Description(PackageType.eType.Wrapper), Value = ((int)PackageType.eType.Wrapper).ToString() },
                new SelectListItem { Text = PackageType.Description(PackageType.eType.Case), Value = ((int)PackageType.eType.Case).ToString() }
            };
            ViewBag.repackSrcTypeForFilter = items;
        }
        #endregion RepackSrcTypeForFilter

        #region RepackSrcTypeList
        /// <summary>
        /// The same three source package types without a leading item, written to
        /// ViewBag.repackSrcType.
        /// </summary>
        protected void PopulateWarehouseSrcTypeList()
        {
            var items = new List<SelectListItem>
            {
                new SelectListItem { Text = PackageType.Description(PackageType.eType.Packet), Value = ((int)PackageType.eType.Packet).ToString() },
                new SelectListItem { Text = PackageType.Description(PackageType.eType.Wrapper), Value = ((int)PackageType.eType.Wrapper).ToString() },
                new SelectListItem { Text = PackageType.Description(PackageType.eType.Case), Value = ((int)PackageType.eType.Case).ToString() }
            };
            ViewBag.repackSrcType = items;
        }
        #endregion RepackSrcTypeList

        #region RepackDstTypeList
        /// <summary>
        /// Destination package types Wrapper, Case and Pallet without a leading item, written to
        /// ViewBag.repackDstType.
        /// </summary>
        protected void PopulateWarehouseDstTypeList()
        {
            var items = new List<SelectListItem>
            {
                new SelectListItem { Text = PackageType.Description(PackageType.eType.Wrapper), Value = ((int)PackageType.eType.Wrapper).ToString() },
                new SelectListItem { Text = PackageType.Description(PackageType.eType.Case), Value = ((int)PackageType.eType.Case).ToString() },
                new SelectListItem { Text = PackageType.Description(PackageType.eType.Pallet), Value = ((int)PackageType.eType.Pallet).ToString() }
            };
            ViewBag.repackDstType = items;
        }
        #endregion RepackDstTypeList

        #region RepackDstTypeListForFilter
        /// <summary>
        /// The same three destination types with a text-only leading item, written to
        /// ViewBag.repackDstTypeForFilter.
        /// </summary>
        protected void PopulateWarehouseDstTypeListForFilter()
        {
            var items = new List<SelectListItem>
            {
                new SelectListItem{ Text = "<Любой>"},
                new SelectListItem { Text = PackageType.Description(PackageType.eType.Wrapper), Value = ((int)PackageType.eType.Wrapper).ToString() },
                new SelectListItem { Text = PackageType.Description(PackageType.eType.Case), Value = ((int)PackageType.eType.Case).ToString() },
                new SelectListItem { Text = PackageType.Description(PackageType.eType.Pallet), Value = ((int)PackageType.eType.Pallet).ToString() }
            };
            ViewBag.repackDstTypeForFilter = items;
        }
        #endregion RepackDstTypeListForFilter
        
        #region ControlStatusList
        /// <summary>
        /// The New and Done control statuses, written to ViewBag.controlStatusList.
        /// </summary>
        protected void PopulateControlStatusList()
        {
            var items = new List<SelectListItem>
            {
                new SelectListItem { Text = ControlStatus.Description(ControlStatus.eStatus.New), Value = ((int)ControlStatus.eStatus.New).ToString() },
                new SelectListItem { Text = ControlStatus.Description(ControlStatus.eStatus.Done), Value = ((int)ControlStatus.eStatus.Done).ToString() }
            };
            ViewBag.controlStatusList = items;
        }
        #endregion ControlStatusList

        #region ControlStatusListForFilter
        /// <summary>
        /// The same two control statuses with a text-only leading item, written to
        /// ViewBag.controlStatusListForFilter.
        /// </summary>
        protected void PopulateControlStatusListForFilter()
        {
            var items = new List<SelectListItem>
            {
                new SelectListItem{ Text = "<Любой>"},
                new SelectListItem { Text = ControlStatus.Description(ControlStatus.eStatus.New), Value = ((int)ControlStatus.eStatus.New).ToString() },
                new SelectListItem { Text = ControlStatus.Description(ControlStatus.eStatus.Done), Value = ((int)ControlStatus.eStatus.Done).ToString() }
            };
            ViewBag.controlStatusListForFilter = items;
        }
        #endregion ControlStatusListForFilter

        #region registrationTypeListForFilter
        /// <summary>
        /// Every document type after a text-only leading item, written to
        /// ViewBag.registrationTypeForFilter.
        /// </summary>
        protected void PopulateRegistrationTypeListForFilter()
        {
            var items = new List<SelectListItem>
            {
                new SelectListItem{ Text = "<Любой>"}
            };
            Enum.GetValues(typeof(FnsDocumentType.eType)).Cast<FnsDocumentType.eType>().ToList().ForEach(x =>
            {
                items.Add(new SelectListItem
                {
                    Value = ((int)x).ToString(),
                    Text = FnsDocumentType.Description(x)
                });
            });
            ViewBag.registrationTypeForFilter = items;
        }
        #endregion RegistrationTypeListForFilter

        #region RegistrationStatusForFilter
        /// <summary>
        /// Four document statuses after a text-only leading item, written to
        /// ViewBag.registrationStatusForFilter.
        /// </summary>
        protected void PopulateRegistrationStatusForFilter()
        {
            var items = new List<SelectListItem>
            {
                new SelectListItem{ Text = "<Любой>"},
                new SelectListItem { Text = FnsDocumentStatus.Description(FnsDocumentStatus.eStatus.FREE), Value = ((int)FnsDocumentStatus.eStatus.FREE).ToString() },
                new SelectListItem { Text = FnsDocumentStatus.Description(FnsDocumentStatus.eStatus.IN_USE), Value = ((int)FnsDocumentStatus.eStatus.IN_USE).ToString() },
                new SelectListItem { Text = FnsDocumentStatus.Description(FnsDocumentStatus.eStatus.CLOSED), Value = ((int)FnsDocumentStatus.eStatus.CLOSED).ToString() },
                new SelectListItem { Text = FnsDocumentStatus.Description(FnsDocumentStatus.eStatus.CANCELLED), Value = ((int)FnsDocumentStatus.eStatus.CANCELLED).ToString() },

            };
            ViewBag.registrationStatusForFilter = items;
        }
        #endregion RegistrationStatusForFilter

        #region docType
        /// <summary>
        /// The Registration and Shipment document types, written to ViewBag.docType.
        /// </summary>
        protected void PopulateDocType()
        {
            var items = new List<SelectListItem>
            {
                new SelectListItem{ Text = DocType.Description(DocType.eType.Registration), Value = ((int)DocType.eType.Registration).ToString()},
                new SelectListItem { Text = DocType.Description(DocType.eType.Shipment), Value = ((int)DocType.eType.Shipment).ToString() }
            };
            ViewBag.docType = items;
        }
        #endregion docType

        #region ShipmentStatusListForFilter
        /// <summary>
        /// The Cancelled and New shipment statuses after a text-only leading item, written to
        /// ViewBag.shipmentStatusList.
        /// </summary>
        protected void PopulateShipmentStatusForFilter()
        {
            var items = new List<SelectListItem>
            {
                new SelectListItem{ Text = "<Любой>"},
                new SelectListItem{ Text = ShipmentStatus.Description(ShipmentStatus.eStatus.Cancelled), Value = ((int)ShipmentStatus.eStatus.Cancelled).ToString()},
                new SelectListItem{ Text = ShipmentStatus.Description(ShipmentStatus.eStatus.New), Value = ((int)ShipmentStatus.eStatus.New).ToString()}
            };
            ViewBag.shipmentStatusList = items;
        }
        #endregion ShipmentStatusListForFilter

        #region RegistrationShipmentStatus
        /// <summary>
        /// Only the New shipment status. It writes the same ViewBag.shipmentStatusList key as
        /// PopulateShipmentStatusForFilter, so the later call decides the list.
        /// </summary>
        protected void PopulateRegistrationShipmentStatus()
        {
            var items = new List<SelectListItem>
            {
                new SelectListItem{ Text = ShipmentStatus.Description(ShipmentStatus.eStatus.New), Value = ((int)ShipmentStatus.eStatus.New).ToString()}
            };
            ViewBag.shipmentStatusList = items;
        }
        #endregion RegistrationShipmentStatus

    }
}
