using System;

namespace Solrifen.BLL.DTO
{
    /// <summary>
    /// One serial code with its batch, warehouse document links, status and parent package.
    /// </summary>
    public class SnDTO : AbstractDTO
    {
        /// <summary>
        /// Идентификатор SN
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// Серийный номер кода
        /// </summary>
        public string serial { get; set; }

        /// <summary>
        /// Привязка к партии
        /// </summary>
        public int batch_id { get; set; }

        /// <summary>
        /// Привязка к документу прихода (прихода в точку отгрузки)
        /// </summary>
        public int? warehouse_shipment_id { get; set; }
        /// <summary>
        /// Привязка к документу прихода (образцы)
        /// </summary>
        public int? warehouse_samples_id { get; set; }
        /// <summary>
        /// Привязка к документу прихода (перемаркировка)
        /// </summary>
        public int? warehouse_relabeling_id { get; set; }
        /// <summary>
        /// Привязка к документу прихода (расходные документы)
        /// </summary>
        public int? warehouse_withdrawal_id { get; set; }
        /// <summary>
        /// Перемещение на уничтожение
        /// </summary>
        public int? warehouse_move_destruction_id { get; set; }
        /// <summary>
        /// Уничтожение
        /// </summary>
        public int? warehouse_destruction_id { get; set; }
        /// <summary>
        /// Возврат
        /// </summary>
        public int? warehouse_return_id { get; set; }

        /// <summary>
        /// Серийный номер партии
        /// </summary>
        public string batch_serial { get; set; }

        /// <summary>
        /// При сериализации сохраняется статус сериализации кода
        /// </summary>
        public byte status { get; set; }

        /// <summary>
        /// Дата загрузки серийного номера в систему
        /// </summary>
        public DateTime date { get; set; }

        /// <summary>
        /// Был ли данный SN запрошен из Infinity
        /// </summary>
        public bool? requested { get; set; }

        /// <summary>
        /// GS1-код препарата
        /// </summary>
        public string product_gtin { get; set; }

        /// <summary>
        /// Срок годности в месяцах
        /// </summary>
        public int product_shelf_life { get; set; }

        /// <summary>
        /// Срок годности продукта до этой даты
        /// </summary>
        public DateTime? product_shelf_date { get; set; }

        /// <summary>
        /// Пользователь, который назначил SN
        /// </summary>
        public string user_name { get; set; }

        /// <summary>
        /// Наименование препарата
        /// </summary>
        public string product_name { get; set; }

        /// <summary>
        /// Package holding this code; parent_type tells which level, and both are null when the
        /// code is not packed.
        /// </summary>
        public int? parent_id { get; set; }

        /// <summary>
        /// Type of the parent package.
        /// </summary>
        public byte? parent_type { get; set; }
    }
}
