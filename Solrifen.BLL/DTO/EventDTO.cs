using System;

namespace Solrifen.BLL.DTO
{
    /// <summary>
    /// События
    /// Аннотация: Класс DTO создан для сериализации данных таблицы MIS.event, в которой
    /// хранятся события, происходившие в системе.
    /// </summary>
    public class EventDTO : AbstractDTO
    {
        /// <summary>
        /// Идентификатор записи
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// Дата создания
        /// </summary>
        public DateTime date { get; set; }
        /// <summary>
        /// тип источника
        /// </summary>
        public int? source_type { get; set; } 
        /// <summary>
        /// источник
        /// </summary>
        public int? source_id { get; set; }
        /// <summary>
        /// Описание события
        /// </summary>
        public string description { get; set; }
        /// <summary>
        /// Тип события 
        /// 0 (GENERAL) 1 (EXECUTION) 2 (WARNING) 3 (ERROR)
        /// </summary>
        public byte event_type { get; set; }
        /// <summary>
        /// Идентификатор пользователя
        /// </summary>
        public int? user_id { get; set; }
    }
}
