using System;

namespace Solrifen.BLL.DTO
{
    /// <summary>
    /// Производственная сериализация 
    /// Аннотация: Класс DTO создан для сериализации данных из таблицы MIS.production, в которой содержится информация
    /// производственных сериализациях в рамках предприятия.
    /// </summary>
    public class ProductionDTO : AbstractDTO
    {
        /// <summary>
        /// Record identifier of the production task.
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// Дата создания задания
        /// </summary>
        public DateTime create_date { get; set; }
        /// <summary>
        /// Дата завершения задания
        /// </summary>
        public DateTime finish_date { get; set; }
        /// <summary>
        /// Статус задания 
        /// new =1, production = 2, production_suspended = 3, production_finished = 4, completed = 5, decomission = 6,
        /// suspending = 7, aggregation_suspended = 8, file_renaming = 9, send_file = 10, outcome = 11, return = 12,
        /// write_off = 13, inc_count = 14, dec_count = 15, uit_count = 16, destr = 17, send_erp = 18, sent_erp = 19,
        /// destruction = 20, change_code = 21, defect = 22 (DbProductionStatus)
        /// </summary>
        public int status { get; set; }

        /// <summary>
        /// Status the task had before the current one, using the same codes as status; null when no
        /// earlier status is kept.
        /// </summary>
        public int? previous_status { get; set; }
        /// <summary>
        /// Наименование заказчика
        /// </summary>
        public string customer_name { get; set; }
        /// <summary>
        /// Идентификатор заказчика
        /// </summary>
        public string customer_identifier { get; set; }
        /// <summary>
        /// Налоговый идентификационный номер заказчика
        /// </summary>
        public string customer_inn { get; set; }
        /// <summary>
        /// Адрес заказчика
        /// </summary>
        public string customer_address { get; set; }
        /// <summary>
        /// КПП заказчика
        /// </summary>
        public string customer_kpp { get; set; }
        /// <summary>
        /// Серия
        /// </summary>
        public string series_name { get; set; }
        /// <summary>
        /// Срок годности продукта
        /// </summary>
        public string product_expiry_date { get; set; }
        /// <summary>
        /// Дата выпуска продукта
        /// </summary>
        public string production_date { get; set; }
        /// <summary>
        /// Тип сериализации 
        /// unit = 1 (Сериализация на уровне единиц), transportation_pallet = 2 (Сериализация 
        /// на уровне транспортных паллет), prohibition = 3 (Запрет сериализации), check_code = 4 
        /// (Проверка кода в потоке, серийный код не создается), transportation_box = 5 (Сериализация 
        /// на уровне транспортных коробок), all = 6 (Все типы 4 > 155)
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
        /// Префикс серии (номера) партии
        /// </summary>
        public string batch_serial_prefix { get; set; }
        /// <summary>
        /// Длина серии (номера) партии
        /// </summary>
        public byte? batch_serial_length { get; set; }
        /// <summary>
        /// Алфавит, используемый в серийом номере продукта
        /// Числа = 1, Латинские буквы, 
        /// Латинские буквы и числа, 
        /// Латинские буквы кроме IO и числа
        /// Латинские буквы из Кр-20 и числа
        /// (DbProductSnAlphabet.cs)
        /// </summary>
        public byte? alphabet { get; set; }
        /// <summary>
        /// Максимальное количество букв в серийном номере
        /// Длина не больше определенного количества букв 
        /// Длина равна определенному количеству букв
        /// Длина со сменой регистра букв
        /// (DbProductSnLetters.cs)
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
        /// <summary>
        /// Дата создания партии
        /// </summary>
        public DateTime batch_create_date { get; set; }
        /// <summary>
        /// ФИО пользователя, сформировавший задание
        /// </summary>
        public string batch_user_name { get; set; }
        /// <summary>
        /// Наименование задания
        /// </summary>
        public string order_name { get; set; }
        /// <summary>
        /// Количество серийных номеров, успешно сгенерированных
        /// </summary>
        public int? sn_ok { get; set; }
        /// <summary>
        /// Количество серийных номеров, сгенерированных с ошибкой
        /// </summary>
        public int? sn_nok { get; set; }
        /// <summary>
        /// Counts of packages done at each level, alongside the planned amounts below; all
        /// nullable, so null means no value.
        /// </summary>
        public int? wrapper_ok { get; set; }
        /// <summary>
        /// Cases completed.
        /// </summary>
        public int? case_ok { get; set; }
        /// <summary>
        /// Pallets completed.
        /// </summary>
        public int? pallet_ok { get; set; }
        /// <summary>
        /// Planned number of wrappers.
        /// </summary>
        public int? wrapper_amount { get; set; }
        /// <summary>
        /// Planned number of cases.
        /// </summary>
        public int? case_amount { get; set; }
        /// <summary>
        /// Planned number of pallets.
        /// </summary>
        public int? pallet_amount { get; set; }
        /// <summary>
        /// Признак, создан ли план эмиссии из Erp-системы
        /// </summary>
        public bool? from_erp { get; set; }
        /// <summary>
        /// Serial numbers not yet assigned; nullable.
        /// </summary>
        public int? sn_unassigned { get; set; }
        /// <summary>
        /// Whether the task name is generated rather than entered.
        /// </summary>
        public bool? generate_order_name { get; set; }

        /// <summary>
        /// Serial numbers already packed.
        /// </summary>
        public int? sn_packed { get; set; }
        /// <summary>
        /// Serial numbers beyond the planned sn_amount.
        /// </summary>
        public int? sn_extra { get; set; }
        /// <summary>
        /// Whether the task stops by itself.
        /// </summary>
        public bool? auto_stop { get; set; }
        /// <summary>
        /// Общее количество сгенерированных ePsC
        /// </summary>
        public int sn_generated_amount { get; set; }
        /// <summary>
        /// Error code and text of the last failure; both null when there is none.
        /// </summary>
        public int? error_type { get; set; }
        /// <summary>
        /// Error text that goes with error_type.
        /// </summary>
        public string error_text { get; set; }
        /// <summary>
        /// Количество серийных номеров в обертке
        /// </summary>
        public int? wrapper_size { get; set; }
        /// <summary>
        /// Количество серийных в коробе
        /// </summary>
        public int? case_size { get; set; }
        /// <summary>
        /// Количество серийных в паллете
        /// </summary>
        public int? pallet_size { get; set; }
    }
}
