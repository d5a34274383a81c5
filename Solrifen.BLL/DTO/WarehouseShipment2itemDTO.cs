namespace Solrifen.BLL.DTO
{
    /// <summary>
    /// Аннотация: Класс DTO создан для сериализации данных таблицы MIS.warehouse_shipment2item,
    /// в которой хранится информация об упаковках, отгруженных со складов.
    /// </summary>
    public class WarehouseShipment2itemDTO : AbstractDTO
    {
        /// <summary>
        /// Record identifier of the shipped item.
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// Привязка к точке отгрузки
        /// </summary>
        public int shipment_id { get; set; }
        /// <summary>
        /// Привязка к упаковке 
        /// </summary>
        public int item_id { get; set; }
        /// <summary>
        /// Тип упаковки 
        /// pallet = 1, case = 2, wrapper = 3 (DbChildType.cs)
        /// </summary>
        public int item_type { get; set; }
    }
}
