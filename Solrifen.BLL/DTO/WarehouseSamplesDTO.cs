/*
 * Holds a samples record: a batch id with copies of the batch serial and the product name and
 * GTIN, an optional amount, the document number and date, and the warehouse.
 */
using System;

namespace Solrifen.BLL.DTO
{
    public class WarehouseSamplesDTO : AbstractDTO
    {
        public int id { get; set; }
        public int batch_id { get; set; }
        public int? amount { get; set; }

        public string batch_serial { get; set; }
        public string product_name { get; set; }
        public string product_gtin { get; set; }

        public string doc_number { get; set; }
        public DateTime? doc_date { get; set; }
        public virtual WarehouseDTO warehouse { get; set; }
    }
}
