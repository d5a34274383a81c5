/*
 * Filter for package searches by date string, serial, package id and package type, with a date
 * sort flag and a direction flag.
 */
using Solrifen.BLL.Interfaces;

namespace Solrifen.BLL.DTO
{
    public class WarehousePackFilterDTO : IFilterDTO
    {
        /// <summary>
        /// Leaves date sorting off, ordering ascending and serial matching non-strict; only
        /// direction_asc differs from the bool default.
        /// </summary>
        public WarehousePackFilterDTO()
        {
            sort_by_date = false;
            direction_asc = true;
            serial_strict = false;
        }

        public string date { get; set; }
        public string serial { get; set; }

        public bool sort_by_date { get; set; }

        public bool direction_asc { get; set; }

        public bool serial_strict { get; set; }

        public int? package_id { get; set; }
        /// <summary>
        /// Both package criteria are nullable, so either can be left unset.
        /// </summary>
        public int? package_type { get; set; }
    }
}
