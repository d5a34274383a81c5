/*
 * Filter for waste searches by date string and serial, with a date sort flag, an ascending flag
 * and a strict-serial flag.
 */
using Solrifen.BLL.Interfaces;

namespace Solrifen.BLL.DTO
{
    public class WasteFilterDTO : IFilterDTO
    {
        /// <summary>
        /// Date sort off, ascending order, non-strict serial match: the same defaults as
        /// WarehousePackFilterDTO, without its package fields.
        /// </summary>
        public WasteFilterDTO()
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
    }
}
