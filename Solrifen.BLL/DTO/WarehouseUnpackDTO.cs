namespace Solrifen.BLL.DTO
{
    /// <summary>
    /// Unpacking record, with batch serial and product name carried for the label printout.
    /// </summary>
    public class WarehouseUnpackDTO : AbstractDTO
    {
        /// <summary>
        /// Идентификатор записи
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// идентификатор упаковки
        /// </summary>
        public int package_id { get; set; }
        /// <summary>
        /// тип перепаковки
        /// </summary>
        public int package_type { get; set; }
        /// <summary>
        /// серия производственного потока
        /// </summary>
        public string package_serial { get; set; }
        /// <summary>
        /// идентификатор партии
        /// </summary>
        public int batch_id { get; set; }
        /// <summary>
        /// серия партии для распечатки этикетки
        /// </summary>
        public string batch_serial { get; set; }
        /// <summary>
        /// название продукта для распечатки этикетки
        /// </summary>
        public string product_name { get; set; }

        /// <summary>
        /// Warehouse reference; it may be null when not loaded.
        /// </summary>
        public virtual WarehouseDTO warehouse { get; set; }
    }
}
