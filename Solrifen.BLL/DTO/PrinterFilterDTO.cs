namespace Solrifen.BLL.DTO
{
    /// <summary>
    /// Аннотация: Класс DTO создан для сериализации данных фильтра запроса по таблице MIS.printer, в которой
    /// сохраняются данные принтеров доступных для печати
    /// Принтер 
    /// </summary>
    public class PrinterFilterDTO : Interfaces.IFilterDTO
    {
        /// <summary>
        /// Поиск по имени принтера
        /// </summary>
        public string printer_name { get; set; }
        /// <summary>
        /// Поиск по ip-адресу принтера
        /// </summary>
        public string Ip { get; set; }
    }
}
