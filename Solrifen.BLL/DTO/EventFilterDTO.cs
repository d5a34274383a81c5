namespace Solrifen.BLL.DTO
{
    /// <summary>
    /// Аннотация: Класс DTO создан для сериализации данных фильтра запроса по таблице MIS.event
    /// Список событий произошедших в системе
    /// </summary>
    public class EventFilterDTO : Interfaces.IFilterDTO
    {
        /// <summary>
        /// Фильтрация по дате
        /// </summary>
        public string date { get; set; }
        /// <summary>
        /// Фильтрация по источнику события
        /// </summary>
        public int? source_type { get; set; }
        /// <summary>
        /// Фильтрация по идентификатору источника события
        /// </summary>
        public int? source_id { get; set; }
        /// <summary>
        /// Фильтрация по описанию события
        /// </summary>
        public string description { get; set; }
        /// <summary>
        /// Фильтрация по типу события
        /// 0 (GENERAL) 1 (EXECUTION) 2 (WARNING) 3 (ERROR)
        /// </summary>
        public byte? event_type { get; set; }
        /// <summary>
        /// Фильтрация по инициатору события
        /// </summary>
        public int? user_id { get; set; }
        /// <summary>
        /// Сортировка по дате
        /// </summary>
        public bool? sort_by_date { get; set; }
        /// <summary>
        /// Сортировка по типу исторчника
        /// </summary>
        public bool? sort_by_source_type { get; set; }
        /// <summary>
        /// Сортировка по типу события
        /// </summary>
        public bool? sort_by_event_type { get; set; }
        /// <summary>
        /// Сортировка по описанию
        /// </summary>
        public bool? sort_by_description { get; set; }
        /// <summary>
        /// Сортировка по инициатору
        /// </summary>
        public bool? sort_by_user { get; set; }
        /// <summary>
        /// Направление сортировки (asc/desc)
        /// </summary>
        public string direction { get; set; }
    }
}
