/*
 * Data carrier for a warehouse record with type, date, user, a free-form parameter string and
 * status; several other DTOs embed it through a warehouse property.
 */
using System;

namespace Solrifen.BLL.DTO
{
    public class WarehouseDTO : AbstractDTO
    {
        public int id { get; set; }

        public int type { get; set; }

        public DateTime date { get; set; }

        public int user_id { get; set; }

        public string parameter { get; set; }

        public int status { get; set; }

        public string user_name { get; set; }

        /// <summary>
        /// Nullable, so the record can hold no value here as distinct from false.
        /// </summary>
        public bool? from_erp { get; set; }
    }
}
