/*
 * Filter and sort criteria for wrapper searches, mirroring WrapperDTO fields. Batch, parent and
 * status come as single values and as lists, and ids as a sequence. The constructor clears every
 * flag, get_all_if_not_filtered included, and sets ascending direction.
 */
using System.Collections.Generic;
using Solrifen.BLL.Interfaces;
namespace Solrifen.BLL.DTO
{
    public class WrapperFilterDTO : IFilterDTO
    {
        public WrapperFilterDTO()
        {
            get_all_if_not_filtered = false;
            sort_by_date = false;
            sort_by_status = false;
            sort_by_product_gtin = false;
            sort_by_product_name = false;
            sort_by_serial = false;
            sort_by_batch = false;
            sort_by_child_amount = false;
            direction_asc = true;
        }

        public string serial { get; set; }

        public int? batch_id { get; set; }

        /// <summary>
        /// The list members are never created by the constructor and stay null unless assigned, so
        /// any code reading them has to allow for null.
        /// </summary>
        public List<int> batch_id_list { get; set; }

        /// <summary>
        /// Typed IEnumerable&lt;int&gt;, not List&lt;int&gt;, so it may hold a lazily evaluated
        /// sequence that runs again each time it is enumerated.
        /// </summary>
        public IEnumerable<int> id_list { get; set; }

        public int? warehouse_shipment_id { get; set; }

        public int? warehouse_withdrawal_id { get; set; }

        public int? warehouse_move_destruction_id { get; set; }

        public int? warehouse_destruction_id { get; set; }
        public int? warehouse_return_id { get; set; }

        public int? status { get; set; }

        public int? parent_id { get; set; }

        public List<int> parent_id_list { get; set; }

        public string batch_serial { get; set; }

        /// <summary>
        /// Not set in the constructor, so it stays at the bool default of false.
        /// </summary>
        public bool serial_strict { get; set; }

        public string date { get; set; }

        public string product_gtin { get; set; }

        public string product_name { get; set; }

        public bool sort_by_date { get; set; }

        public bool sort_by_status { get; set; }

        public bool sort_by_product_gtin { get; set; }

        public bool sort_by_product_name { get; set; }

        public bool sort_by_serial { get; set; }

        public bool sort_by_batch { get; set; }

        public bool sort_by_child_amount { get; set; }

        public bool direction_asc { get; set; }

        public List<int> status_list { get; set; }

        /// <summary>
        /// Starts false; what an unfiltered search returns is decided by the code that reads this
        /// flag.
        /// </summary>
        public bool get_all_if_not_filtered { get; set; }
    }
}
