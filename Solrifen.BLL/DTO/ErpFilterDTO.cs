using System;

namespace Solrifen.BLL.DTO
{
    /// <summary>
    /// Аннотация: Класс DTO создан для сериализации данных фильтра запроса по таблице SYS.erp.
    /// Список ERP систем заведенных в Solrifen
    /// </summary>
    public class ErpFilterDTO : Interfaces.IFilterDTO
    {
        /// <summary>
        /// Автофильтр по любому полю
        /// </summary>
        public string Any { get; set; }
        /// <summary>
        /// Фильтр по имени ERP-системы
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Фильтр по URL ERP-системы
        /// </summary>
        public string Url { get; set; }
        /// <summary>
        /// Фильтр по типу ERP-системы 
        /// 1 (REST ERP) 2 (REST ERP Fusion) - DbErpLink.cs
        /// </summary>
        public byte? Type { get; set; }
    }
}
