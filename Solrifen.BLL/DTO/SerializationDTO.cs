using System;

namespace Solrifen.BLL.DTO
{
    /// <summary>
    /// Класс DTO создан для сериализации данных из таблицы [MIS.serialization], в которой содержится информация
    /// о сериализациях в рамках предприятия.
    /// Сериализация 
    /// </summary>
    public class SerializationDTO : AbstractDTO
    {


        /// <summary>
        /// Record identifier of the serialization.
        /// </summary>
        public int serialization_id { get; set; }
        /// <summary>
        /// Дата создания задания
        /// </summary>
        public DateTime create_date { get; set; }
        /// <summary>
        /// Статус задания 
        /// 1 (NEW) 2 (PRODUCTION) 3 (PRODUCTION_SUSPENDED) 4 (PRODUCTION_FINISHED)  5 (COMPLETED) 6 (COMPLETED)
        /// 7 (SUSPENDING) 8 (AGGREGATION_SUSPENDED) 9 (FILE_RENAMING) 10 (SEND_FILE)
        /// </summary>
        public byte serialization_status { get; set; }
        /// <summary>
        /// Наименование заказчика
        /// </summary>
        public string customer_name { get; set; }
        /// <summary>
        /// Налоговый идентификационный номер заказчика
        /// </summary>
        public string customer_inn { get; set; }
        /// <summary>
        /// Адрес заказчика
        /// </summary>
        public string customer_address { get; set; }
        /// <summary>
        /// Тип заказа 
        /// 1 (Нет) 2 (Умная коробка) 3 (БСФ) 4 (Агрегация уровня коробка)
        /// </summary>
        public byte order_type { get; set; }
        /// <summary>
        /// Глобальный номер товара
        /// </summary>
        public string product_gtin { get; set; }
        /// <summary>
        /// Наименование товара
        /// </summary>
        public string product_name { get; set; }
        /// <summary>
        /// Количество серийных номеров
        /// </summary>
        public int sn_amount { get; set; }
        /// <summary>
        /// Количество серийных номеров
        /// </summary>
        public Int32? wrapper_size { get; set; }

        /// <summary>
        /// Case and pallet sizes; nullable, so null means the level is not set.
        /// </summary>
        public Int32? case_size { get; set; }

        /// <summary>
        /// Pallet size; null when the pallet level is not set.
        /// </summary>
        public Int32? pallet_size { get; set; }
        /// <summary>
        /// Id пользователя
        /// </summary>
        public int user_id { get; set; }
        /// <summary>
        /// Id записи партии в базе
        /// </summary>
        public int? batch_id { get; set; }
        /// <summary>
        /// Префикс серийных номеров
        /// </summary>
        public string sn_prefix { get; set; }
        /// <summary>
        /// Постфикс серийных номеров
        /// </summary>
        public string sn_postfix { get; set; }
        /// <summary>
        /// Срок годности продукта
        /// </summary>
        public int product_shelf_life { get; set; }
        /// <summary>
        /// Признак, создано ли задание из Erp-системы
        /// </summary>
        public bool? is_from_erp { get; set; }
        /// <summary>
        /// Имя Erp-системы, с котором связано задание
        /// </summary>
        public string erp_name { get; set; }
        /// <summary>
        /// Id Erp-системы 
        /// </summary>
        public int erp_id { get; set; }
        /// <summary>
        /// Серия партии (номер партии)
        /// </summary>
        public string batch_serial { get; set; }
        /// <summary>
        /// Логин пользователя, сформировавший данный заказ
        /// </summary>
        public string user_login { get; set; }
        /// <summary>
        /// ФИО пользователя, сформировавший данный заказ
        /// </summary>
        public string user_name { get; set; }
        /// <summary>
        /// Процент генерации серийных номеров
        /// </summary>
        public Int16? progress { get; set; }
        /// <summary>
        /// Длина серии (номера) партии
        /// </summary>
        public int batch_serial_length { get; set; }
        /// <summary>
        /// Длина серийных номеров транс.упаковок
        /// </summary>
        public byte? aggregation_serial_length { get; set; }

        /// <summary>
        /// Alphabet and letter rule codes, as described on the same fields in ProductionDTO.
        /// </summary>
        public byte? alphabet { get; set; }

        /// <summary>
        /// Letter rule code; null when not set.
        /// </summary>
        public byte? letters { get; set; }
        /// <summary>
        /// Id устройства сериализации
        /// </summary>
        public int? equipment_id { get; set; }
        /// <summary>
        /// Имя устройства сериализации(принтера)
        /// </summary>
        public string equipment_name { get; set; }
        /// <summary>
        /// Артикул продукта
        /// </summary>
        public string article { get; set; }
    }
}
