namespace Solrifen.BLL.DTO
{
    /// <summary>
    /// Перепаковка
    /// Аннотация: Класс DTO создан для сериализации данных фильтра запроса для таблицы MIS.warehouse_repack.
    /// </summary>
    public class WarehouseRepackFilterDTO : Interfaces.IFilterDTO
    {
        /// <summary>
        /// Only direction_asc differs from the language default; it is set true so an unset
        /// direction sorts ascending.
        /// </summary>
        public WarehouseRepackFilterDTO()
        {
            sort_by_date = false;
            direction_asc = true;
            // Serial search ignores letter case unless serial_strict is set.
            serial_strict = false;
        }

        /// <summary>
        /// Дата перепаковки
        /// </summary>
        public string date { get; set; }

        /// <summary>
        /// Поиск по серийному номеру
        /// </summary>
        public string serial { get; set; }

        /// <summary>
        /// Сортировка по дате перепаковки
        /// </summary>
        public bool sort_by_date { get; set; }
        /// <summary>
        /// Направление сортировки
        /// </summary>
        public bool direction_asc { get; set; }
        /// <summary>
        /// Сравнение SN с учетом регистра
        /// </summary>
        public bool serial_strict { get; set; }
        /// <summary>
        /// идентификатор упаковки
        /// </summary>
        public int? package_id { get; set; }
        /// <summary>
        /// тип перепаковки
        /// 4 (производственный короб)
        /// 6 (производственная паллета)
        /// </summary>
        public int? package_type { get; set; }
    }
}
