using System;

namespace Solrifen.BLL.DTO
{
    /// <summary>
    /// Link of a batch to a shipment with amount, price and VAT data.
    /// </summary>
    public class WarehouseShipment2batchDTO : AbstractDTO
    {
        /// <summary>
        /// Record identifier of the link.
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// Привязка к точке отгрузки
        /// </summary>
        public int shipment_id { get; set; }
        /// <summary>
        /// Привязка к партии
        /// </summary>
        public int batch_id { get; set; }
        /// <summary>
        /// Выбранное партией количество упаковок в точке отгрузки
        /// </summary>
        public int amount { get; set; }

        /// <summary>
        /// Nullable selected count, kept apart from amount.
        /// </summary>
        public int? selected { get; set; }

        /// <summary>
        /// Price and VAT are nullable; null means not entered.
        /// </summary>
        public decimal? price { get; set; }

        /// <summary>
        /// VAT value; null when not entered.
        /// </summary>
        public decimal? nds { get; set; }

        /// <summary>
        /// Whether price already includes VAT; null when unknown.
        /// </summary>
        public Boolean? include_nds { get; set; }

        /// <summary>
        /// Navigation references; they may be null when not loaded.
        /// </summary>
        public virtual BatchDTO batch { get; set; }

        /// <summary>
        /// Shipment this link belongs to.
        /// </summary>
        public virtual WarehouseShipmentDTO shipment { get; set; }
    }
}
