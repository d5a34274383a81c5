using System.Collections.Generic;

namespace Solrifen.BLL.DTO
{
    public class SnFilterDTO : Interfaces.IFilterDTO
    {
        /// <summary>
        /// List filters start as null, meaning not applied, rather than empty lists; an empty list
        /// could read as matching nothing.
        /// </summary>
        public SnFilterDTO()
        {
            batch_id_list = null;
            parent_id_list = null;
            id_list = null;

            // Defaults to false so an empty filter returns no codes instead of the whole table.
            get_all_if_not_filtered = false;

            sort_by_date = false;
            sort_by_status = false;
            sort_by_product_gtin = false;
            sort_by_product_name = false;
            sort_by_serial = false;
            sort_by_batch = false;
            // Ascending is the default direction.
            direction_asc = true;
        }

        /// <summary>
        /// id записи в таблице SYS.sn
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// Поиск SN по строке SN
        /// </summary>
        public string serial { get; set; }

        /// <summary>
        /// Поиск SN по строке партий
        /// </summary>
        public string batch_serial { get; set; }

        /// <summary>
        /// Поиск SN по id партии
        /// </summary>
        public int? batch_id { get; set; }

        /// <summary>
        /// id записей таблицы SYS.sn по которым вернуть отфильтрованный результат
        /// </summary>
        public IEnumerable<int> id_list;

        /// <summary>
        /// Поиск SN по списку нескольких id партий
        /// </summary>
        public List<int> batch_id_list { get; set; }
        /// <summary>
        /// Поиск SN по id документу прихода
        /// </summary>
        public int? warehouse_shipment_id { get; set; }        
        /// <summary>
        /// Поиск SN по id документу прихода
        /// </summary>
        public int? warehouse_withdrawal_id { get; set; }
        /// <summary>
        /// Поиск SN по id документу sample
        /// </summary>
        public int? warehouse_samples_id { get; set; }       
        /// <summary>
        /// Поиск SN по id документу уничтожения на выбытии
        /// </summary>
        public int? warehouse_move_destruction_id { get; set; }
        /// <summary>
        /// Поиск SN по id документу уничтожения
        /// </summary>
        public int? warehouse_destruction_id { get; set; }
        /// <summary>
        /// Поиск SN по id документу возврат на склад
        /// </summary>
        public int? warehouse_return_id { get; set; }

        /// <summary>
        /// Поиск SN по статусу
        /// </summary>
        public int? status { get; set; }

        /// <summary>
        /// Поиск SN по  паллете
        /// </summary>
        public int? parent_id { get; set; }

        /// <summary>
        /// Several parent packages at once; null means not applied.
        /// </summary>
        public List<int> parent_id_list { get; set; }

        /// <summary>
        /// Restricts parent_id matches to one package type.
        /// </summary>
        public byte? parent_type { get; set; }

        /// <summary>
        /// Поиск по строке сериализации с учетом регистра
        /// </summary>
        public bool serial_strict { get; set; }

        /// <summary>
        /// Поиск SN по дате загрузки в БД.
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
        /// True means ascending, false descending.
        /// </summary>
        public bool direction_asc { get; set; }

        /// <summary>
        /// Фильтрация по статусу товара 
        /// статус одного из нескольких, которые должен содержать продукт при фильтрации
        /// все варианты описаны в 
        /// NEW = 1, NOT_AVAILABLE = 11=10+1=OUTCOME, DESTROYED = 3,
        /// ASSIGNED = 2, REQUESTED = 12, WITHDRAWN = 21, BLOCKED = 4, DEFECT = 5 (DbSNSerializationStatus.cs)
        /// </summary>
        public List<int> status_list { get; set; }
        /// <summary>
        /// Если нет условий для фильтрации - получить все SN,
        /// иначе получить пустой результат
        /// </summary>
        public bool get_all_if_not_filtered { get; set; }
    }
}
