namespace Solrifen.BLL.DTO
{
    /// <summary>
    /// Аннотация: Класс DTO создан для сериализации данных таблицы MIS.printer, в которой
    /// сохраняются данные принтеров доступных для печати
    /// Принтер 
    /// </summary>
    public class PrinterDTO : AbstractDTO
    {
        /// <summary>
        /// Record identifier of the printer.
        /// </summary>
        public int printer_id { get; set; }
        /// <summary>
        /// Тип принтера 
        /// 1 (FILE_PRINT) 2 (TCP_PRINT)
        /// </summary>
        public byte printer_type { get; set; }
        /// <summary>
        /// Название принтера
        /// </summary>
        public string printer_name { get; set; }
        /// <summary>
        /// IP-адрес принтера
        /// </summary>
        public string ip { get; set; }
        /// <summary>
        /// Порт доступа к принтеру
        /// </summary>
        public int? port { get; set; }
    }
}
