/*
 * Entity for a production order. It holds customer and product details, serial-generation
 * parameters, progress and result counters, packaging sizes and error state. It links to a batch,
 * a piece of equipment, a user, and the @case, pallet and wrapper rows created for it. Many
 * columns share names with settings, such as sn_prefix, alphabet, letters and batch_serial_prefix.
 */
namespace Solrifen.DAL.Entities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    public partial class production
    {
        /// <summary>
        /// The three packaging collections start empty, so rows can be attached to a new production
        /// before the first save.
        /// </summary>
        public production()
        {
            this.@case = new HashSet<@case>();
            this.pallet = new HashSet<pallet>();
            this.wrapper = new HashSet<wrapper>();
        }
    
        public int id { get; set; }
        public int user_id { get; set; }
        /// <summary>
        /// create_date is a DateTime, while product_expiry_date and production_date below are plain
        /// strings. They cannot be compared or sorted as dates without parsing.
        /// </summary>
        public System.DateTime create_date { get; set; }
        public int status { get; set; }
        public string customer_name { get; set; }
        public string customer_inn { get; set; }
        public string customer_address { get; set; }
        public string customer_kpp { get; set; }
        public byte order_type { get; set; }
        public string product_gtin { get; set; }
        public string product_name { get; set; }
        public int product_shelf_life { get; set; }
        public string product_expiry_date { get; set; }
        public string production_date { get; set; }
        /// <summary>
        /// sn_amount is non-nullable, while the sn_* counters further down are nullable. A counter
        /// that has never been set reads as null, not 0.
        /// </summary>
        public int sn_amount { get; set; }
        public string sn_prefix { get; set; }
        public string sn_postfix { get; set; }
        /// <summary>
        /// These serial-format fields are nullable, unlike the non-nullable sn_amount and
        /// product_shelf_life.
        /// </summary>
        public Nullable<byte> batch_serial_length { get; set; }
        public string batch_serial_prefix { get; set; }
        public Nullable<byte> alphabet { get; set; }
        public Nullable<byte> letters { get; set; }
        /// <summary>
        /// progress is a nullable short, so its range is -32768 to 32767.
        /// </summary>
        public Nullable<short> progress { get; set; }
        public Nullable<int> equipment_id { get; set; }
        public string article { get; set; }
        public string order_name { get; set; }
        /// <summary>
        /// The ok/nok, packed, extra and unassigned counters are all nullable int. Code that adds
        /// to them must treat null as a distinct starting value.
        /// </summary>
        public Nullable<int> sn_ok { get; set; }
        public Nullable<int> sn_nok { get; set; }
        public Nullable<int> wrapper_ok { get; set; }
        public Nullable<int> case_ok { get; set; }
        public Nullable<int> pallet_ok { get; set; }
        public Nullable<int> wrapper_amount { get; set; }
        public Nullable<int> case_amount { get; set; }
        public Nullable<int> pallet_amount { get; set; }
        public Nullable<bool> from_erp { get; set; }
        public Nullable<int> sn_unassigned { get; set; }
        public Nullable<bool> generate_order_name { get; set; }
        public Nullable<int> sn_packed { get; set; }
        public Nullable<int> sn_extra { get; set; }
        public Nullable<bool> auto_stop { get; set; }
        public Nullable<int> sn_generated_amount { get; set; }
        public Nullable<System.DateTime> finish_date { get; set; }
        public Nullable<int> error_type { get; set; }
        public string error_text { get; set; }
        public string customer_identifier { get; set; }
        /// <summary>
        /// wrapper_size, case_size and pallet_size are kept beside wrapper_amount, case_amount and
        /// pallet_amount as separate nullable values.
        /// </summary>
        public Nullable<int> wrapper_size { get; set; }
        public Nullable<int> case_size { get; set; }
        public Nullable<int> pallet_size { get; set; }
        public string series_name { get; set; }
        /// <summary>
        /// previous_status stores a second status value beside status, so both can be read at once.
        /// </summary>
        public Nullable<int> previous_status { get; set; }
    
        public virtual batch batch { get; set; }
        public virtual equipment equipment { get; set; }
        public virtual user user { get; set; }
        public virtual ICollection<@case> @case { get; set; }
        public virtual ICollection<pallet> pallet { get; set; }
        public virtual ICollection<wrapper> wrapper { get; set; }
    }
}
