/*
 * Builds spreadsheet exports from the database: an event log, and for a batch a tree of pallets,
 * cases, wrappers and packs, written as CSV or xlsx. One lazily created instance holds a service
 * per table. CollectBatch builds the whole tree outside any lock. Afterwards one export at a time
 * walks the tree, because the nodes share static column and row state.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Logic;
using Solrifen.BLL.Services;
using Solrifen.DAL.Interfaces;
using Solrifen.DAL.Repositories;
using OfficeOpenXml;

namespace StatisticCollector
{
    /// <summary>
    /// Основной класс сбора статистики
    /// </summary>
    public sealed class StatisticCollector
    {
        /// <summary>
        /// Private, so the only instance comes from the Lazy field below.
        /// </summary>
        private StatisticCollector()
        {
            // Throws when the "SolrifenContext" connection string is absent, and that exception is then
            // rethrown on every later read of Instance.
            Database = ConfigurationManager.ConnectionStrings["SolrifenContext"].ConnectionString;
            // Database must be set on the line above first. Every read of DataContext builds a new
            // unit of work from it, so each of the six services gets a separate one.
            palletService = new PalletService(DataContext as IUnitOfWork);
            caseService = new CaseService(DataContext as IUnitOfWork);
            wrapperService = new WrapperService(DataContext as IUnitOfWork);
            snService = new SnService(DataContext as IUnitOfWork);
            eventService = new EventService(DataContext as IUnitOfWork);
            userService = new UserService(DataContext as IUnitOfWork);
        }

        // Сервисы для обращения к бд
        private static string Database;
        private PalletService palletService;
        private CaseService caseService;
        private WrapperService wrapperService;
        private SnService snService;
        private EventService eventService;
        private UserService userService;

        private static EFUnitOfWork DataContext
        {
            get { return new EFUnitOfWork(Database); }
        }

        private static readonly object exportLock = new object();

        private static readonly Lazy<StatisticCollector> lazy = new Lazy<StatisticCollector>(() => new StatisticCollector());

        public static StatisticCollector Instance
        {
            get { return lazy.Value; }
        }

        /// <summary>
        /// Writes one row per event, with date, event type, user, source type and description in
        /// columns 1 to 5, and returns the workbook as bytes.
        /// </summary>
        public byte[] GetEventsXlsx()
        {
            // If GetAll does not return a List<EventDTO>, events is null and the sheet is left
            // empty.
            List<EventDTO> events = eventService.GetAll() as List<EventDTO>;

            using (ExcelPackage pck = new ExcelPackage(new FileInfo("ExcelEvents.xlsx")))
            {
                ExcelWorksheet worksheet = pck.Workbook.Worksheets.Add("test");
                if (events != null && events.Count != 0)
                {
                    for (int i = 0; i < events.Count; i++)
                    {
                        worksheet.Cells[i + 1, 1].Value = events[i].date.ToString();
                        worksheet.Cells[i + 1, 2].Value = EventType.Description((int)events[i].event_type);
                        // Looks the user up once per event row.
                        worksheet.Cells[i + 1, 3].Value = UserDisplayName(events[i].user_id);
                        // Source type is optional, so column 4 stays empty for events without one.
                        if (events[i].source_type.HasValue) worksheet.Cells[i + 1, 4].Value = SourceType.Description((int)events[i].source_type);
                        worksheet.Cells[i + 1, 5].Value = events[i].description;
                    }
                    // Dimension is null on an empty worksheet, so columns are only fitted when
                    // rows were written.
                    worksheet.Cells[worksheet.Dimension.Address].AutoFitColumns();
                }
                return pck.GetAsByteArray();
            }
        }

        /// <summary>
        /// Gives last name and initials: last A, first B, middle C yields "A B.C.". Without a first
        /// name it yields just "A", and without a middle name "A B.". A blank last name falls back
        /// to the login, and a null id to a fixed label.
        /// </summary>
        private string UserDisplayName(int? userId)
        {
            StringBuilder ret = new StringBuilder();
            if (userId != null)
            {
                UserDTO user = userService.GetUser(userId);
                if (!string.IsNullOrWhiteSpace(user.last_name))
                {
                    ret.Append(user.last_name);
                    if (string.IsNullOrWhiteSpace(user.first_name)) return ret.ToString();
                    ret.Append(' ');
                    ret.Append(user.first_name[0]);
                    ret.Append('.');
                    if (string.IsNullOrWhiteSpace(user.middle_name)) return ret.ToString();
                    ret.Append(user.middle_name[0]);
                    ret.Append('.');
                }
                else ret.Append(user.login);
            }
            else
            {
                ret.Append("RenriRo");
            }
            return ret.ToString();
        }
        /// <summary>
        /// Создание .csv таблицы
        /// </summary>
        public byte[] CollectToCsv(BatchDTO inputBatch)
        {
            // Only the text writing is under the lock; the tree is built first.
            stBatch customBatch = CollectBatch(inputBatch);
            string text;
            // The columns and the row counter are static in AstBox, so one export is written at a
            // time.
            lock (exportLock)
                text = customBatch.ToCsv();
            // Encodes in the Windows-1251 Cyrillic code page rather than UTF-8.
            return Encoding.GetEncoding("Windows-1251").GetBytes(text);
        }
        /// <summary>
        /// Создание документа .xlsx
        /// </summary>
        public byte[] CollectToXlsx(BatchDTO inputBatch)
        {
            stBatch customBatch = CollectBatch(inputBatch);
            using (ExcelPackage pck = new ExcelPackage(new FileInfo("ExcelData.xlsx")))
            {
                ExcelWorksheet worksheet = pck.Workbook.Worksheets.Add("test");
                lock (exportLock)
                    customBatch.ToXls(worksheet);
                // The batch header always fills cells, so Dimension is set here; fitting runs
                // after the lock is released.
                worksheet.Cells[worksheet.Dimension.Address].AutoFitColumns();
                return pck.GetAsByteArray();
            }
        }

        /// <summary>
        /// Создание внутреннего представления серии
        /// </summary>
        /// <param name="inputBatch">Серия из бд</param>
        private stBatch CollectBatch(BatchDTO inputBatch)
        {
            // Pallets with their contents come first, then the cases, wrappers and packs that lie
            // in the batch without a parent.
            stBatch ret = new stBatch(inputBatch);
            CollectPallets(ret);
            CollectCases(ret);
            CollectWrappers(ret);
            CollectSns(ret);
            return ret;
        }

        /// <summary>
        /// Метод сбора паллет серии
        /// </summary>
        /// <param name="destination">Опорный класс</param>
        private void CollectPallets(ICollectible destination)
        {
            // Pallets are only looked for directly under the batch; if Find does not return
            // IEnumerable<PalletDTO>, none are added.
            if (palletService.Find(new PalletFilterDTO { batch_id = destination.Id }) is IEnumerable<PalletDTO> pals)
            {
                foreach (PalletDTO pallet in pals)
                {
                    stPallet staPal = new stPallet(pallet);
                    destination.Collection.Add(staPal);
                    // Each pallet then gathers the cases, wrappers and packs whose parent_id is
                    // its Id.
                    CollectCases(staPal);
                    CollectWrappers(staPal);
                    CollectSns(staPal);
                }
            }

        }

        /// <summary>
        /// Метод сбора гофрокоробок серии
        /// </summary>
        /// <param name="destination">Опорный класс</param>
        private void CollectCases(ICollectible destination)
        {

            // Reads all cases and filters them in memory on each call, since && binds before ||.
            // Under the batch it takes cases in that batch with no parent. Under any node it takes
            // those whose parent_id is the node's Id and whose batch_id is its BatchId.
            foreach (CaseDTO @case in
                from CaseDTO item in caseService.GetAll() as IEnumerable<CaseDTO>
                where destination is stBatch && item.parent_id == null && item.batch_id == destination.Id || item.parent_id == destination.Id && item.batch_id == destination.BatchId
                select item)
            {
                stCase staCase = new stCase(@case);
                destination.Collection.Add(staCase);
                // Each case then gathers the wrappers and packs under it.
                CollectWrappers(staCase);
                CollectSns(staCase);
            }

        }

        /// <summary>
        /// Метод сбора бандеролей серии
        /// </summary>
        /// <param name="destination">Опорный класс</param>
        private void CollectWrappers(ICollectible destination)
        {
            // Same filter as for cases, applied to all wrappers.
            foreach (WrapperDTO wrapper in
                from WrapperDTO wr in wrapperService.GetAll() as IEnumerable<WrapperDTO>
                where destination is stBatch && wr.parent_id == null && wr.batch_id == destination.Id || wr.parent_id == destination.Id && wr.batch_id == destination.BatchId
                select wr)
            {
                stWrapper staWrapper = new stWrapper(wrapper);
                destination.Collection.Add(staWrapper);
                CollectSns(staWrapper);
            }
        }

        /// <summary>
        /// Метод сбора пачек серии
        /// </summary>
        /// <param name="destination">Опорный класс</param>
        private void CollectSns(ICollectible destination)
        {
            // Packs are leaves, so nothing is collected below them.
            foreach (SnDTO sn in
                from SnDTO sn in snService.GetAll() as IEnumerable<SnDTO>
                where destination is stBatch && sn.parent_id == null && sn.batch_id == destination.Id || sn.parent_id == destination.Id && sn.batch_id == destination.BatchId
                select sn)
            {
                destination.Collection.Add(new stSn(sn));
            }
        }
    }
}
