namespace Solrifen.BLL.DTO
{
    /// <summary>
    /// Оборудование 
    /// Аннотация: Класс DTO создан для сериализации данных таблицы MIS.equipment,
    /// в которой хранится оборудование используемое в рамках предприятия. 
    /// </summary>
    public class EquipmentDTO : AbstractDTO
    {
        /// <summary>
        /// Идентификатор оборудования
        /// </summary>
        public int equipment_id { get; set; }
        /// <summary>
        /// Codepages:
        /// Epson Label Printer CPCL 								    1
        /// Epson Label Printer CPCL GS1 specific commands (BC & UR)	 	21
        /// Epson Label Printer ZPL 								    2
        /// CAS Serialization 								        3
        /// Bosch Serialization 								        4 
        /// </summary>
        public byte equipment_type { get; set; }
        /// <summary>
        /// Название оборудования
        /// </summary>
        public string equipment_name { get; set; }
        /// <summary>
        /// IP адрес принтера
        /// </summary>
        public string ip { get; set; }
        /// <summary>
        /// Порт
        /// </summary>
        public int? port { get; set; }
        /// <summary>
        /// Логин
        /// </summary>
        public string login { get; set; }
        /// <summary>
        /// Пароль
        /// </summary>
        public string password { get; set; }

        /// <summary>
        /// Marks whether this equipment is in use; the Active filter in EquipmentFilterDTO can
        /// select on it.
        /// </summary>
        public bool active { get; set; }
    }
}
