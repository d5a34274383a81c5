/*
 * Holds one order line: product name, GTIN, optional shelf life, quantity, and the order's name
 * and optional date.
 */
using System;

namespace Solrifen.BLL.DTO
{
    public class OrderDTO : AbstractDTO
    {

        public int id { get; set; }
        public string name { get; set; }
        public string gtin { get; set; }
        public int? shelf_life { get; set; }
        public int quantity { get; set; }
        public string order_name { get; set; }
        public DateTime? order_date { get; set; }

    }
}
