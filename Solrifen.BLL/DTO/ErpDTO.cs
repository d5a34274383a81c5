namespace Solrifen.BLL.DTO
{
    /// <summary>
    /// ERP-система 
    /// Аннотация: Класс DTO создан для сериализации данных таблицы SYS.erp, в которой
    /// хранится информация о ERP-системах.
    /// </summary>
    public class ErpDTO : AbstractDTO
    {
        /// <summary>
        /// Идентификатор ERP-системы
        /// </summary>
        public int erp_id { get; set; }
        /// <summary>
        /// Название ERP-системы
        /// </summary>
        public string erp_name { get; set; }
        /// <summary>
        /// URL ERP-системы
        /// </summary>
        public string url { get; set; }
        /// <summary>
        /// Логин пользователя в ERP-системе
        /// </summary>
        public string login { get; set; }
        /// <summary>
        /// Пароль пользователя в ERP-системе
        /// </summary>
        public string password { get; set; }
        /// <summary>
        /// Тип ERP-системы 
        /// 1 (REST ERP) 2 (REST ERP Fusion) - DbErpLink.cs
        /// </summary>
        public byte erp_type { get; set; }
    }
}
