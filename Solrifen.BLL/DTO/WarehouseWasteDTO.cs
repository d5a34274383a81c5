/*
 * Data carrier for a waste entry: package serial, type and status, the batch id and serial, the
 * product name and the owning warehouse record.
 */
namespace Solrifen.BLL.DTO
{
    public class WarehouseWasteDTO : AbstractDTO
    {
        public int id { get; set; }

        public string package_serial { get; set; }

        public int package_type { get; set; }

        public int batch_id { get; set; }

        /// <summary>
        /// Batch serial and product name are flat strings here, not a nested BatchDTO as in
        /// WarehousePackDTO.
        /// </summary>
        public string batch_serial { get; set; }

        public string product_name { get; set; }

        public int package_status { get; set; }

        public virtual WarehouseDTO warehouse { get; set; }
    }
}
