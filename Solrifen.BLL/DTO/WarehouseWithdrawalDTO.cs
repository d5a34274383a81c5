/*
 * Data carrier for a withdrawal document with optional type, document number and date, its item
 * lines and a linked warehouse record.
 */
using System;
using System.Collections.Generic;

namespace Solrifen.BLL.DTO
{
    public class WarehouseWithdrawalDTO : AbstractDTO
    {
        /// <summary>
        /// The list is created here, so callers can add item lines at once without checking for
        /// null.
        /// </summary>
        public WarehouseWithdrawalDTO()
        {
            withdrawal2item = new List<WarehouseWithdrawal2itemDTO>();
        }

        public int id { get; set; }

        public int? withdrawal_type { get; set; }

        public string doc_number { get; set; }
        
        /// <summary>
        /// Nullable, so the document date can be left unset.
        /// </summary>
        public DateTime? doc_date { get; set; }


        public List<WarehouseWithdrawal2itemDTO> withdrawal2item { get; set; }

        public virtual WarehouseDTO warehouse { get; set; }
    }
}
