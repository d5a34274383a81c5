using System.Collections.Generic;

namespace Solrifen.BLL.DTO
{
    /// <summary>
    /// Аннотация: Класс DTO создан для сериализации фильтра запроса по таблице MIS.equipment.Оборудование
    /// </summary>
    public class EquipmentFilterDTO : Interfaces.IFilterDTO
    {
        /// <summary>
        /// id записей таблицы MIS.equipment по которым вернуть отфильтрованный результат
        /// </summary>
        public List<int> IDs;
        /// <summary>
        /// Автоматическая фильтрация по всем полям таблицы
        /// </summary> 
        public string Any { get; set; }

        /// <summary>
        /// Null means no filtering by activity; true or false picks only active or only inactive
        /// equipment.
        /// </summary>
        public bool? Active { get; set; }
        /// <summary>
        /// Фильтр по ip адресу
        /// </summary>
        public string Ip { get; set; }
        /// <summary>
        /// Фильтр по порту
        /// </summary>
        public int? Port { get; set; }
    }
}
