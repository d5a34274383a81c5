namespace Solrifen.BLL.DTO
{
    /// <summary>
    /// Аннотация: Класс DTO создан для сериализации данных фильтра запроса по таблице MIS.shipment,
    /// в которой хранится информация о точке отгрузки
    /// Предметная область «Точка отгрузки»
    /// </summary>
    public class WarehouseShipmentFilterDTO : Interfaces.IFilterDTO
    {
        /// <summary>
        /// Every sort flag starts off; direction is a string and stays null unless the caller sets
        /// it.
        /// </summary>
        public WarehouseShipmentFilterDTO()
        {
            sort_by_date = false;
            sort_by_id = false;
            sort_by_doc_number = false;
            sort_by_status = false;
        }
        /// <summary>
        /// Search by status; null fields are not applied.
        /// </summary>
        public int? status { get; set; }
        /// <summary>
        /// Search by date.
        /// </summary>
        public string date { get; set; }
        /// <summary>
        /// Search by document number.
        /// </summary>
        public string doc_number { get; set; }

        /// <summary>
        /// Shipments that contain this batch.
        /// </summary>
        public int? batch_id { get; set; }

        /// <summary>
        /// Sort flags; at most one is expected to drive the order.
        /// </summary>
        public bool sort_by_date { get; set; }
        /// <summary>
        /// Sort by id.
        /// </summary>
        public bool sort_by_id { get; set; }
        /// <summary>
        /// Sort by document number.
        /// </summary>
        public bool sort_by_doc_number { get; set; }
        /// <summary>
        /// Sort by status.
        /// </summary>
        public bool sort_by_status { get; set; }
        /// <summary>
        /// Sort direction as text.
        /// </summary>
        public string direction { get; set; }
    }
}
