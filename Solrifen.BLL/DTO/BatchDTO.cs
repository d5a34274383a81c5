/*
 * Holds one batch row: its serial, creation date, status byte and serial-number count, with the
 * related user's and product's ids next to copies of their login, name and GTIN.
 */
using System;

namespace Solrifen.BLL.DTO
{
    public class BatchDTO: AbstractDTO
    {
        public int batch_id { get; set; }
        public string batch_serial { get; set; }
        public DateTime create_date { get; set; }
        public byte batch_status { get; set; }
        public int user_id { get; set; }
        public int production_id { get; set; }
        public string user_login { get; set; }
        public string user_name { get; set; }
        public string product_gtin { get; set; }
        public string product_name { get; set; }
        public int sn_amount { get; set; }
        public DateTime? product_shelf_date { get; set; }

        public DateTime? production_finish_date { get; set; }
    }
}
