using System.Collections.Generic;

namespace Solrifen.BLL.DTO
{
    /// <summary>
    /// Pallet filter; with no conditions set, get_all_if_not_filtered decides whether the result is
    /// everything or empty.
    /// </summary>
    public class PalletFilterDTO : Interfaces.IFilterDTO
    {
        /// <summary>
        /// Only direction_asc differs from the language default; it is set true so an unset
        /// direction sorts ascending.
        /// </summary>
        public PalletFilterDTO()
        {
            direction_asc = true;
            sort_by_date = false;
            sort_by_status = false;
            sort_by_product_gtin = false;
            sort_by_product_name = false;
            sort_by_serial = false;
            sort_by_batch = false;
            sort_by_child_amount = false;

            // Defaults to false so an empty filter returns nothing instead of every pallet.
            get_all_if_not_filtered = false;
        }

        /// <summary>
        /// id записей таблицы MIS.pallet по которым вернуть отфильтрованный результат
        /// </summary>
        public IEnumerable<int> id_list { get; set; }

        /// <summary>
        /// Поиск паллет по id точки отгрузки
        /// </summary>
        public int? warehouse_shipment_id { get; set; }
        /// <summary>
        /// Поиск паллет по id документа прихода
        /// </summary>
        public int? warehouse_withdrawal_id { get; set; }
        /// <summary>
        /// Поиск паллет по id документу перемещения на уничтожение
        /// </summary>
        public int? warehouse_move_destruction_id { get; set; }
        /// <summary>
        /// Поиск паллет по id документа уничтожения
        /// </summary>
        public int? warehouse_destruction_id { get; set; }
        /// <summary>
        /// Поиск паллет по id документа возврат со склада
        /// </summary>
        public int? warehouse_return_id { get; set; }

        /// <summary>
        /// Поиск паллет по строке сериализации
        /// </summary>
        public string serial { get; set; }
        /// <summary>
        /// Поиск паллет по строке сериализации с учетом регистра
        /// </summary>
        public bool serial_strict { get; set; }

        /// <summary>
        /// Поиск паллет по строке партий
        /// </summary>
        public string batch_serial { get; set; }
        /// <summary>
        /// Поиск паллет по id партии
        /// </summary>
        public int? batch_id { get; set; }
        /// <summary>
        /// Поиск паллет по списку нескольких id партий
        /// </summary>
        public List<int> batch_id_list { get; set; }
        /// <summary>
        /// Поиск паллет по id
        /// </summary>
        public int? id { get; set; }
        /// <summary>
        /// Поиск паллет по статусу
        /// </summary>
        public int? status { get; set; }
        /// <summary>
        /// Поиск паллет по дате создания
        /// </summary>
        public string date { get; set; }
        /// <summary>
        /// Фильтрация по gtin продукта
        /// </summary>
        public string product_gtin { get; set; }
        /// <summary>
        /// Фильтрация по названию продукта
        /// </summary>
        public string product_name { get; set; }
        /// <summary>
        /// Сортировка по дате
        /// </summary>
        public bool sort_by_date { get; set; }
        /// <summary>
        /// Сортировка по статусу
        /// </summary>
        public bool sort_by_status { get; set; }
        /// <summary>
        /// Сортировка по gtin продукта
        /// </summary>
        public bool sort_by_product_gtin { get; set; }
        /// <summary>
        /// Сортировка по названию продукта
        /// </summary>
        public bool sort_by_product_name { get; set; }
        /// <summary>
        /// Сортировка по серийному номеру 
        /// </summary>
        public bool sort_by_serial { get; set; }
        /// <summary>
        /// Сортировка по серийному номеру партии 
        /// </summary>
        public bool sort_by_batch { get; set; }
        /// <summary>
        /// Сортировка по количеству дочерних упаковок в паллете 
        /// </summary>
        public bool sort_by_child_amount { get; set; }
        /// <summary>
        /// Фильтрация по статусу паллеты 
        /// статус одного из нескольких, которые должен содержать паллета при фильтрации
        /// все варианты описаны в 
        /// NEW = 1, COMPLETED = 2, SEND_ERP = 3, RELABELING = 23, DESTR = 20,
        /// OUTCOME = 21, RETURN = 22 (DbPalletStatus.cs)
        /// </summary>
        public List<int> status_list { get; set; }

        /// <summary>
        /// Если нет условий для фильтрации - получить все паллеты,
        /// иначе получить пустой результат
        /// </summary>
        public bool get_all_if_not_filtered { get; set; }

        /// <summary>
        /// True means ascending, false descending, for whichever sort flag is set.
        /// </summary>
        public bool direction_asc { get; set; }
    }
}
