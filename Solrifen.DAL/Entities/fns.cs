/*
 * Entity for an fns connection record. It holds a url, an export path, client credentials, system
 * identifiers, a status, an error text and a test flag.
 */
namespace Solrifen.DAL.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    public partial class fns
    {
        public int id { get; set; }
        public string url { get; set; }
        public string export_path { get; set; }
        /// <summary>
        /// sn_limit is nullable, so a record may carry no limit value at all.
        /// </summary>
        public Nullable<int> sn_limit { get; set; }
        public string name { get; set; }
        public string client_secret { get; set; }
        public string client_id { get; set; }
        public string account_system_id { get; set; }
        public string sys_id { get; set; }
        public Nullable<int> status { get; set; }
        public string fns_error { get; set; }
        /// <summary>
        /// is_test is nullable bool, so null stays distinct from false.
        /// </summary>
        public Nullable<bool> is_test { get; set; }
    }
}
