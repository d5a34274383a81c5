/*
 * Holds pallet search criteria as settable properties of an IFilter. These cover serials, ids and
 * id lists, several warehouse operation ids, status values, sort switches and a sort direction.
 * The class applies none of these criteria itself.
 */
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;
using Solrifen.Extensions;
using AutoMapper;
using EntityFramework.Extensions;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Data.Entity;

namespace Solrifen.DAL.Repositories
{
    public class PalletFilter : IFilter
    {
        /// <summary>
        /// Only the booleans get defaults here: ascending order, no sort column chosen and
        /// get_all_if_not_filtered off. Every string, nullable id and list stays null.
        /// </summary>
        public PalletFilter()
        {
            direction_asc = true;
            sort_by_date = false;
            sort_by_status = false;
            sort_by_product_gtin = false;
            sort_by_product_name = false;
            sort_by_serial = false;
            sort_by_batch = false;
            sort_by_child_amount = false;
            get_all_if_not_filtered = false;
        }
        public string serial { get; set; }
        public string batch_serial { get; set; }
        public bool serial_strict { get; set; }
        public int? batch_id { get; set; }
        public List<int> batch_id_list { get; set; }
        public IEnumerable<int> id_list { get; set; }

        /* shipment id */
        public int? warehouse_shipment_id { get; set; }
        public int? warehouse_withdrawal_id { get; set; }
        public int? warehouse_move_destruction_id { get; set; }
        public int? warehouse_destruction_id { get; set; }
        public int? warehouse_return_id { get; set; }
        public int? id { get; set; }
        public int? status { get; set; }
        public string date { get; set; }
        public string product_gtin { get; set; }
        public string product_name { get; set; }
        /// <summary>
        /// The sort flags are independent booleans, so nothing here stops more than one being true,
        /// and direction_asc is shared by all of them.
        /// </summary>
        public bool sort_by_date { get; set; }
        public bool sort_by_status { get; set; }
        public bool sort_by_product_gtin { get; set; }
        public bool sort_by_product_name { get; set; }
        public bool sort_by_serial { get; set; }
        public bool sort_by_batch { get; set; }
        public bool sort_by_child_amount { get; set; }
        /// <summary>
        /// status_list holds bytes while status is an int?, so moving values between them needs a
        /// conversion.
        /// </summary>
        public List<byte> status_list { get; set; }
        public bool get_all_if_not_filtered { get; set; }
        public bool direction_asc { get; set; }
    }
}
