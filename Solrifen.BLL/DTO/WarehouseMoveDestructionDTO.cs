/*
 * Holds a move-to-destruction document: counterparty data, document and act numbers and dates, the
 * warehouse and the list of items.
 */
using System;
using System.Collections.Generic;

namespace Solrifen.BLL.DTO
{
    public class WarehouseMoveDestructionDTO : AbstractDTO
    {
        /// <summary>
        /// Creates the items list so a new document starts empty rather than null.
        /// </summary>
        public WarehouseMoveDestructionDTO()
        {
            items = new List<WarehouseMoveDestruction2itemDTO>();
        }
        public int id { get; set; }
        /// <summary>
        /// Counterparty data is copied into flat fields instead of a CounterpartyDTO reference, so
        /// the values belong to this document.
        /// </summary>
        public string counterparty_name { get; set; }
        public string counterparty_address { get; set; }
        public string counterparty_inn { get; set; }
        public string counterparty_identifier { get; set; }
        public string counterparty_kpp { get; set; }
        public string counterparty_fias_aoguid { get; set; }
        public string counterparty_fias_houseguid { get; set; }
        public string counterparty_flat { get; set; }
        public int? counterparty_form { get; set; }
        public DateTime doc_date { get; set; }
        public string doc_number { get; set; }
        public DateTime act_date { get; set; }
        public string act_number { get; set; }
        public virtual WarehouseDTO warehouse { get; set; }
        public virtual List<WarehouseMoveDestruction2itemDTO> items { get; set; }
    }
}
