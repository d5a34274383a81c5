/*
 * Data carrier for a package entry with its type, ids, child type and serial, linked to a batch
 * and a warehouse record.
 */
namespace Solrifen.BLL.DTO
{
    public class WarehousePackDTO : AbstractDTO
    {
        public int id { get; set; }

        public int package_type { get; set; }

        public int package_id { get; set; }

        public int batch_id { get; set; }

        public int child_type { get; set; }

        public string package_serial { get; set; }

        public virtual WarehouseDTO warehouse { get; set; }

        /// <summary>
        /// batch_id is a plain int while batch holds a full BatchDTO; nothing here ties the two
        /// together.
        /// </summary>
        public virtual BatchDTO batch { get; set; }
    }
}
