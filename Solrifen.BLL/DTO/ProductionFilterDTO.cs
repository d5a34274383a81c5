using System.Collections.Generic;

namespace Solrifen.BLL.DTO
{
    /// <summary>
    /// Аннотация: Класс DTO создан для сериализации фильтра запроса по таблице MIS.production, в которой
    /// содержится информация производственных сериализациях в рамках предприятия.
    /// </summary>
    public class ProductionFilterDTO : Interfaces.IFilterDTO
    {
        /// <summary>
        /// id записей таблицы MIS.production по которым вернуть отфильтрованный результат
        /// </summary>
        public List<int> id_list; 
        /// <summary>
        /// Поиск по Id устройства сериализации
        /// </summary> 
        public int? equipment_id { get; set; }
        /// <summary>
        /// Поиск по глобальному номеру товара, с автоматическим определением длины gtin
        /// </summary>
        public string GTIN { get; set; }
        /// <summary>
        /// Поиск по серии партии
        /// </summary>
        public string batch_serial { get; set; }
        /// <summary>
        /// Поиск по статусу
        /// new =1, production = 2, production_suspended = 3, production_finished = 4, completed = 5, decomission = 6,
        /// suspending = 7, aggregation_suspended = 8, file_renaming = 9, send_file = 10, outcome = 11, return = 12,
        /// write_off = 13, inc_count = 14, dec_count = 15, uit_count = 16, destr = 17, send_erp = 18, sent_erp = 19,
        /// destruction = 20, change_code = 21, defect = 22 (DbProductionStatus)
        /// </summary>
        public int? status { get; set; }
        /// <summary>
        /// Поиск по Id записи партии в базе
        /// </summary> 
        public int? batch_id { get; set; }
        /// <summary>
        /// Search by task name.
        /// </summary>
        public string order_name { get; set; }
        /// <summary>
        /// Поиск по дате создания задания
        /// </summary>
        public string date { get; set; }
        /// <summary>
        /// Поиск по глобальному номеру товара
        /// </summary>
        public string product_gtin { get; set; }
        /// <summary>
        /// Поиск по названию товара
        /// </summary>
        public string product_name { get; set; }
        /// <summary>
        /// Сортировка по дате
        /// </summary>
        public bool? sort_by_date { get; set; }        
        /// <summary>
        /// Сортировка по статусу
        /// new =1, production = 2, production_suspended = 3, production_finished = 4, completed = 5, decomission = 6,
        /// suspending = 7, aggregation_suspended = 8, file_renaming = 9, send_file = 10, outcome = 11, return = 12,
        /// write_off = 13, inc_count = 14, dec_count = 15, uit_count = 16, destr = 17, send_erp = 18, sent_erp = 19,
        /// destruction = 20, change_code = 21, defect = 22 (DbProductionStatus)
        /// </summary>
        public bool? sort_by_status { get; set; }
        /// <summary>
        /// Сортировка по глобальному номеру товара
        /// </summary>
        public bool? sort_by_product_gtin { get; set; }
        /// <summary>
        /// Сортировка по имени  товара
        /// </summary>
        public bool? sort_by_product_name { get; set; }
        /// <summary>
        /// Сортировка по имени задания
        /// </summary>
        public bool? sort_by_order_name { get; set; }
        /// <summary>
        /// Сортировка по серийному номеру партии
        /// </summary>
        public bool? sort_by_batch { get; set; }
        /// <summary>
        /// Сортировка по количеству серийных номеров
        /// </summary>
        public bool? sort_by_sn_amount { get; set; }
        /// <summary>
        /// Сортировка по имени принтера
        /// </summary>
        public bool? sort_by_equipment { get; set; }
        /// <summary>
        /// Сортировка по id записи к базе данных
        /// </summary>
        public bool? sort_by_id { get; set; }
        /// <summary>
        /// Направление сортировки
        /// </summary>
        public string direction { get; set; }
        /// <summary>
        /// Поиск заданий с определенными статусами 
        /// Вернуть записи у которых состояние или все 
        /// или одно из состояний указанных в списке 
        /// список состояний 
        /// new = 1, production = 2, production_suspended = 3, completed = 5, decomission = 6, suspending = 7,
        /// aggregation_suspended = 8, send_erp = 18 sent_erp = 19 (DbProductionStatus)
        /// </summary>
        public List<int> status_list { get; set; }
    }
}
