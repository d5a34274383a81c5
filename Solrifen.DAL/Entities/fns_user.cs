/*
 * Entity for an fns_user account. It stores credentials, a certificate, personal names, an
 * external id, a status, authentication results and flags. It can belong to several groups through
 * fns_group2user rows and is linked to a user.
 */
namespace Solrifen.DAL.Entities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    public partial class fns_user
    {
        /// <summary>
        /// The group link set starts empty, so memberships can be added to a new account before
        /// saving.
        /// </summary>
        public fns_user()
        {
            this.fns_group2user = new HashSet<fns_group2user>();
        }
    
        public int id { get; set; }
        public Nullable<int> type { get; set; }
        public string username { get; set; }
        public string password { get; set; }
        public string certificate { get; set; }
        public string first_name { get; set; }
        public string last_name { get; set; }
        public string middle_name { get; set; }
        /// <summary>
        /// user_id is a string here, unlike the int user_id in the other entities. The int link to
        /// a system user is kept separately in system_user_id.
        /// </summary>
        public string user_id { get; set; }
        public Nullable<int> status { get; set; }
        public string auth_response { get; set; }
        /// <summary>
        /// is_default, is_test and active are nullable bool, so a null must be handled apart from
        /// false.
        /// </summary>
        public Nullable<bool> is_default { get; set; }
        public Nullable<bool> is_test { get; set; }
        public string fns_error { get; set; }
        public Nullable<System.DateTime> date { get; set; }
        public Nullable<int> owner_id { get; set; }
        public string email { get; set; }
        /// <summary>
        /// token, auth_date and auth_timeout are all nullable, so an account can exist before any
        /// authentication has been stored.
        /// </summary>
        public string token { get; set; }
        public Nullable<System.DateTime> auth_date { get; set; }
        public Nullable<int> auth_timeout { get; set; }
        public Nullable<int> system_user_id { get; set; }
        public Nullable<bool> active { get; set; }
    
        public virtual ICollection<fns_group2user> fns_group2user { get; set; }
        public virtual user user { get; set; }
    }
}
