namespace Solrifen.BLL.DTO
{
    /// <summary>
    /// Настройки системы
    /// Аннотация: Класс DTO создан для сериализации данных таблицы [MIS.setting], в которой хранятся общие
    /// настройки системы.
    /// </summary>
    public class SettingsDTO : AbstractDTO
    {
        /// <summary>
        /// Record identifier of the settings row.
        /// </summary>
        public int setting_id { get; set; }
        /// <summary>
        /// Наименование компании
        /// </summary>
        public string company_name { get; set; }
        /// <summary>
        /// Адрес компании
        /// </summary>
        public string company_address { get; set; }
        /// <summary>
        /// ИНН компании
        /// </summary>
        public string company_inn { get; set; }
        /// <summary>
        /// Идентификатор компании
        /// </summary>
        public string company_id { get; set; }
        /// <summary>
        /// ТН ВЭД
        /// </summary>
        public string tnved { get; set; }
        /// <summary>
        /// Префикс серийного номера
        /// </summary>
        public string sn_prefix { get; set; }
        /// <summary>
        /// Постфикс серийного номера
        /// </summary>
        public string sn_postfix { get; set; }
        /// <summary>
        /// Алфавит 
        /// Числа (0Dbh, 1Dbh, 2Dbh, 3Dbh, 4Dbh, 5Dbh, 6Dbh, 7Dbh, 8Dbh, 9Dbh),
        /// Латинские буквы (0Dbh, 1Dbh, 2Dbh, 3Dbh, 4Dbf, 5Dbf, 6Dbf, 7Dbf, 8Dbf, 9Dbf, 10Dbf + (NumberStyles – для нижнего регистра – 32)), 
        /// Латинские буквы и числа (0Dbh, 1Dbh, 2Dbh, 3Dbh, 4Dbh, 5Dbh, 6Dbh, 7Dbh, 8Dbh, 9Dbh,10Dbf, 11Dbf, 12Dbf…..36Dbf + (NumberStyles – для нижнего регистра – 32)),
        /// Латинские буквы кроме IO и числа (0Dbh, 1Dbh, 2Dbh, 3Dbh, 4Dbh, 5Dbh, 6Dbh, 7Dbh, 8Dbh, 9Dbh,10Dbf, 11Dbf, 12Dbf…..23Dbf, 11Dbf, 12Dbf…..
        /// 32Dbf, 33Dbf, 34Dbf, 36Dbf + (Значение) (NumberStyles – для нижнего регистра – 32)),
        /// Кр-20 (0Dbh, 1Dbh, 2Dbh, 3Dbh, 4Dbh, 5Dbh, 6Dbh, 7Dbh, 8Dbh, 9Dbh,10Dbf, 11Dbf, 12Dbf…..15Dbf, 16Dbf, 17Dbf, 19Dbf, 21Dbf, 22Dbf, 
        /// 23Dbf, 23Dbf, 24Dbf, 26Dbf, 27Dbf, 28Dbf, 29Dbf, 31Dbf, 32Dbf, 33Dbf, 34Dbf, 36Dbf + (Значение) (NumberStyles – для нижнего регистра – 32)) 
        /// (DbProductSnAlphabet.cs)
        /// </summary>

        public byte? alphabet { get; set; }
        /// <summary>
        /// количество букв: 
        /// Длина не больше определенного количества букв, 
        /// Длина равна определенному количеству букв, 
        /// Длина со сменой регистра букв
        /// (DbProductSnLetters.cs)
        /// </summary>
        public byte? letters { get; set; }
        /// <summary>
        /// Префикс серии (номера) партии
        /// </summary>
        public string batch_serial_prefix { get; set; }
        /// <summary>
        /// Длина серии (номера) партии
        /// </summary>
        public byte? batch_serial_length { get; set; }
        /// <summary>
        /// Формат даты 
        /// ddMMyy = 1 (100921), yyMMdd = 2 (210910)
        /// (DbExpiryDateFormat.cs)
        /// </summary>
        public byte? expiry_date_format { get; set; }
        /// <summary>
        /// Глобальный префикс GS1
        /// </summary>
        public string gs1_prefix { get; set; }
        /// <summary>
        /// API-ключ для ФИАС-адресов
        /// </summary>
        public string fias_api_key { get; set; }
        /// <summary>
        /// Паллета собрана и отправляется в ERP
        /// !!! ВЫГРУЗКА КОДОВ ИЗ INFINITY ВЫПОЛНЯЕТСЯ ТОЛЬКО ДЛЯ ПАЛЛЕТ
        /// </summary>
        public bool send_completed_pallet_to_erp { get; set; }
        /// <summary>
        /// Включить автоматическое потребление дополнительных КМ с 4-мя цифрами у остатка партии
        /// </summary>
        public bool auto_send_additional_sns { get; set; }
        /// <summary>
        /// Максимальный остаток, при котором будет произведена попытка автоматического потребления доп. КМ
        /// </summary>
        public sbyte remainder_for_send_additional_sns { get; set; }
    }
}
