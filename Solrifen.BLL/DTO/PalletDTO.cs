using System;

namespace Solrifen.BLL.DTO
{
    /// <summary>
    /// Паллеты 
    /// Аннотация: Класс DTO создан для сериализации данных таблиц MIS.batch и MIS.pallet, 
    /// в которой хранится общая информация по партиям и паллетам.
    /// </summary>
    public class PalletDTO : AbstractDTO
    {
        /// <summary>
        /// дата создания
        /// </summary>
        public DateTime create_date { get; set; }
        /// <summary>
        /// Партия
        /// </summary>
        public int? warehouse_shipment_id { get; set; }
        /// <summary>
        /// Расходный документ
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
        /// Идентификатор записи
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// Идентификатор партии
        /// </summary>
        public int batch_id { get; set; }
        /// <summary>
        /// Серийный номер
        /// </summary>
        public string serial { get; set; }
        /// <summary>
        /// Серия партии
        /// </summary>
        public string batch_serial { get; set; }
        /// <summary>
        /// Идентификатор производства
        /// </summary>
        public int production_id { get; set; }
        /// <summary>
        /// Статус
        /// 1 (NEW) 2 (COMPLETED) 3 (SEND_ERP) 20 (DESTR) 21 (OUTCOME) 22 (RETURN) 23 (RELABELING)
        /// </summary>
        public byte status { get; set; }
        /// <summary>
        /// Фамилия Имя Отчество пользователя
        /// </summary>
        public string user_name { get; set; }
        /// <summary>
        /// Тип дочерней упаковки 
        /// pallet = 1, case = 2, wrapper = 3,
        /// </summary>
        public byte? child_type { get; set; }
        /// <summary>
        /// Количество дочерних упаковок в паллете
        /// </summary>
        public int child_amount { get; set; }
        /// <summary>
        /// Product name copied in for display, so a caller needs no separate product lookup.
        /// </summary>
        public string product_name { get; set; }

        /// <summary>
        /// GTIN of the product on the pallet.
        /// </summary>
        public string product_gtin { get; set; }

        /// <summary>
        /// Size of the pallet, separate from child_amount, the number of child packages.
        /// </summary>
        public int size { get; set; }
    }
}
