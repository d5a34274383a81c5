namespace Solrifen.BLL.DTO
{
    /// <summary>
    /// Настройка протокола
    /// Аннотация: Класс DTO создан для сериализации данных таблицы SYS.fns,
    /// в которой хранятся настройки протокола обмена данных с ФНС.
    /// </summary>
    public class FnsDTO : AbstractDTO
    {
        /// <summary>
        /// Record identifier of the protocol setting.
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// URL сервера ФНС
        /// </summary>
        public string url { get; set; }

        /// <summary>
        /// Путь, по которому будут сохранятся файлы выгрузки в ФНС
        /// </summary>
        public string export_path { get; set; }

        /// <summary>
        /// Nullable limit on the serial number count; null means no value is set.
        /// </summary>
        public int? sn_limit { get; set; }

        /// <summary>
        /// Display name of this exchange setting.
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// Credentials and identifiers used to reach the tax service; they travel in this DTO as
        /// plain strings.
        /// </summary>
        public string client_secret { get; set; }
        public string client_id { get; set; }
        public string account_system_id { get; set; }
        public string sys_id { get; set; }

        /// <summary>
        /// Status of the exchange setting as an integer code.
        /// </summary>
        public int status { get; set; }

        /// <summary>
        /// Text of the last error returned by the tax service.
        /// </summary>
        public string fns_error { get; set; }

        /// <summary>
        /// Marks the setting as pointing to a test environment rather than the live service.
        /// </summary>
        public bool is_test { get; set; }
    }

    /// <summary>
    /// Filter for protocol settings by server URL.
    /// </summary>
    public class FnsFilterDTO : Interfaces.IFilterDTO
    {
        /// <summary>
        /// Filter by server URL.
        /// </summary>
        public string Url { get; set; }
    }
}
