using System.Collections.Generic;

namespace Solrifen.BLL.DTO
{
    /// <summary>
    /// Аннотация: Класс DTO создан для сериализации данных фильтра запроса по таблице SYS.fns_document.
    /// Документ ЕГАИС
    /// </summary>
    public class FnsDocumentFilterDTO : Interfaces.IFilterDTO
    {
        /// <summary>
        /// Only direction_asc differs from the language default; it is set true so an unset
        /// direction sorts ascending.
        /// </summary>
        public FnsDocumentFilterDTO()
        {
            sort_by_date = false;
            sort_by_status = false;
            sort_by_type = false;
            sort_by_id = false;
            direction_asc = true;
        }
        /// <summary>
        /// Поиск документов ЕГАИС по статусу 
        /// new = 1, ready_to_export = 2, exported = 3, processing = 4, an_error_occured = 5, completed = 6, incorrect = 7
        /// (DbFnsDocumentStatus.cs)
        /// </summary>
        public int? status { get; set; }
        /// <summary>
        /// Поиск документов ЕГАИС по дате создания
        /// </summary>
        public string date { get; set; }

        /// <summary>
        /// Search by source type and source id; null means any source.
        /// </summary>
        public int? source_type { get; set; }

        /// <summary>
        /// Search by source record id.
        /// </summary>
        public int? source_id { get; set; }

        /// <summary>
        /// Search by the serial of the source record.
        /// </summary>
        public string source_serial { get; set; }

        /// <summary>
        /// Сортировка по дате создания
        /// </summary>
        public bool sort_by_date { get; set; }
        /// <summary>
        /// Сортировка по статусу 
        /// new = 1, ready_to_export = 2, exported = 3, processing = 4, an_error_occured = 5, completed = 6, incorrect = 7
        /// (DbFnsDocumentStatus.cs)
        /// </summary>
        public bool sort_by_status { get; set; }
        /// <summary>
        /// Сортировка по типу документа 
        /// TURNOVER = 1, BUDGET = 2, QUERY_RESULTS = 3, CONTRACTS = 4 (DbFnsDocumentType.cs)
        /// </summary>
        public bool sort_by_type { get; set; }
        /// <summary>
        /// Сортировка по id
        /// </summary>
        public bool sort_by_id { get; set; }

        /// <summary>
        /// True means ascending, false descending.
        /// </summary>
        public bool direction_asc { get; set; }
        /// <summary>
        /// Список допустимых статусов
        /// new = 1, ready_to_export = 2, exported = 3, processing = 4, an_error_occured = 5, completed = 6, incorrect = 7
        /// (DbFnsDocumentStatus.cs)
        /// </summary>
        public List<int> statusList { get; set; }
        /// <summary>
        /// Тип документа 
        /// TURNOVER = 1, BUDGET = 2, QUERY_RESULTS = 3, CONTRACTS = 4 (DbFnsDocumentType.cs)
        /// </summary>
        public int? type { get; set; }
    }
}
