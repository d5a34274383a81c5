/*
 * Entity for a settings row. It holds company details and defaults for serial and batch-serial
 * formats, along with a few other configuration values and flags.
 */
namespace Solrifen.DAL.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    public partial class settings
    {
        public int setting_id { get; set; }
        public string company_name { get; set; }
        public string company_address { get; set; }
        public string company_inn { get; set; }
        public string company_id { get; set; }
        public string tnved { get; set; }
        public string sn_prefix { get; set; }
        public string sn_postfix { get; set; }
        /// <summary>
        /// alphabet, letters, batch_serial_length and expiry_date_format are nullable bytes, so
        /// each is either null or a value from 0 to 255.
        /// </summary>
        public Nullable<byte> alphabet { get; set; }
        public Nullable<byte> letters { get; set; }
        public string batch_serial_prefix { get; set; }
        public Nullable<byte> batch_serial_length { get; set; }
        public Nullable<byte> expiry_date_format { get; set; }
        public string gs1_prefix { get; set; }
        public string fias_api_key { get; set; }
        /// <summary>
        /// These two flags are non-nullable bool, so they read false when never set.
        /// </summary>
        public bool send_completed_pallet_to_erp { get; set; }
        public bool auto_send_additional_sns { get; set; }
        /// <summary>
        /// remainder_for_send_additional_sns is an sbyte, so it is limited to -128 to 127 and can
        /// hold negative values.
        /// </summary>
        public sbyte remainder_for_send_additional_sns { get; set; }
    }
}
