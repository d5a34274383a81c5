using System;
using System.Collections.Generic;

namespace Solrifen.BLL.DTO
{
    /// <summary>
    /// Аннотация: Класс DTO создан для сериализации данных таблицы MIS.warehouse_shipment, в которой хранится информация
    /// о точке отгрузки
    /// предметная область «Точка отгрузки»
    /// </summary>
    public class WarehouseShipmentDTO : AbstractDTO
    {
        /// <summary>
        /// Both link lists start empty, not null, so callers can add to them and enumerate them
        /// directly.
        /// </summary>
        public WarehouseShipmentDTO()
        {
            shipment2batch = new List<WarehouseShipment2batchDTO>();
            shipment2item = new List<WarehouseShipment2itemDTO>();
        }

        /// <summary>
        /// Record identifier of the shipment.
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// Получатель товара, наименование получателя упаковок, отгруженных в данную точку
        /// </summary>
        public string customer_name { get; set; }
        /// <summary>
        /// Адрес получателя товара
        /// </summary>
        public string customer_address { get; set; }
        /// <summary>
        /// ИНН получателя товара
        /// </summary>
        public string customer_inn { get; set; }
        /// <summary>
        /// Идентификатор получателя товара
        /// </summary>
        public string customer_identifier { get; set; }
        /// <summary>
        /// КПП получателя товара
        /// </summary>
        public string customer_kpp { get; set; }
        /// <summary>
        /// Номер документа прихода
        /// </summary>
        public string doc_number { get; set; }
        /// <summary>
        /// Дата прихода
        /// </summary>
        public DateTime? doc_date { get; set; }

        /// <summary>
        /// Batches and their amounts in this shipment.
        /// </summary>
        public List<WarehouseShipment2batchDTO> shipment2batch { get; set; }

        /// <summary>
        /// Individual packages in this shipment; item_type tells pallet, case or wrapper.
        /// </summary>
        public List<WarehouseShipment2itemDTO> shipment2item { get; set; }

        /// <summary>
        /// Warehouse reference; it may be null when not loaded.
        /// </summary>
        public virtual WarehouseDTO warehouse { get; set; }
    }
}
