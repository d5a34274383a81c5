/*
 * Holds a return document: counterparty fields copied in flat form, a reason text, the warehouse
 * and the returned items.
 */
using System.Collections.Generic;

namespace Solrifen.BLL.DTO
{
    public class WarehouseReturnDTO : AbstractDTO
    {
        /// <summary>
        /// Creates the items list so a new return starts with an empty list, not null.
        /// </summary>
        public WarehouseReturnDTO()
        {
            items = new List<WarehouseReturn2itemDTO>();
        }
        public int id { get; set; }
        public string counterparty_name { get; set; }
        public string counterparty_address { get; set; }
        public string counterparty_inn { get; set; }
        public string counterparty_identifier { get; set; }
        public string counterparty_kpp { get; set; }
        public int? counterparty_form { get; set; }
        public string reason { get; set; }
        public List<WarehouseReturn2itemDTO> items { get; set; }
        public virtual WarehouseDTO warehouse { get; set; }

    }
}
