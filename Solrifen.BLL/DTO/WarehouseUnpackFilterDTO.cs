namespace Solrifen.BLL.DTO
{
    /// <summary>
    /// Filter for unpack records; same shape as the repack filter.
    /// </summary>
    public class WarehouseUnpackFilterDTO : Interfaces.IFilterDTO
    {
        /// <summary>
        /// Only direction_asc differs from the language default; it is set true so an unset
        /// direction sorts ascending.
        /// </summary>
        public WarehouseUnpackFilterDTO()
        {
            sort_by_date = false;
            direction_asc = true;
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
        /// </summary>
        public int? package_type { get; set; }
    }
}
