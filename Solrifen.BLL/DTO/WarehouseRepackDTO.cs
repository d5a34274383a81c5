using System.Collections.Generic;

namespace Solrifen.BLL.DTO
{
    /// <summary>
    /// Перепаковка
    /// Аннотация: Класс DTO создан для сериализации данных таблицы MIS.warehouse_repack, в которой хранятся данные
    /// по перепаковке.
    /// </summary>
    public class WarehouseRepackDTO : AbstractDTO
    {
        /// <summary>
        /// Starts with an empty set so callers can add links without a null check.
        /// </summary>
        public WarehouseRepackDTO()
        {
            repack2package = new HashSet<WarehouseRepack2packageDTO>();
        }

        /// <summary>
        /// Идентификатор записи
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// тип перепаковки
        /// </summary>
        public int package_type { get; set; }
        /// <summary>
        /// идентификатор упаковки
        /// </summary>
        public int package_id { get; set; }
        /// <summary>
        /// идентификатор партии
        /// </summary>
        public int batch_id { get; set; }
        /// <summary>
        /// DbChildType
        /// </summary>
        public int child_type { get; set; }
        /// <summary>
        /// серия производственного потока
        /// </summary>
        public string package_serial { get; set; }

        /// <summary>
        /// Navigation references filled by mapping; they may be null when not loaded.
        /// </summary>
        public virtual WarehouseDTO warehouse { get; set; }

        /// <summary>
        /// Package links of this repack; a HashSet drops duplicate references.
        /// </summary>
        public virtual ICollection<WarehouseRepack2packageDTO> repack2package { get; set; }

        /// <summary>
        /// Batch the repack belongs to.
        /// </summary>
        public virtual BatchDTO batch { get; set; }
    }
}
