/*
 * Entity for an fns_document: the user who made it, its dates, numbers and several optional type
 * codes, a source reference, and the fns_file rows attached to it.
 */
namespace Solrifen.DAL.Entities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    public partial class fns_document
    {
        /// <summary>
        /// fns_file starts as an empty set, so files can be added to a new document before the
        /// first save.
        /// </summary>
        public fns_document()
        {
            this.fns_file = new HashSet<fns_file>();
        }
    
        public int id { get; set; }
        public int user_id { get; set; }
        public System.DateTime date { get; set; }
        public Nullable<int> doc_type { get; set; }
        public string doc_number { get; set; }
        public Nullable<System.DateTime> doc_date { get; set; }
        public Nullable<int> type { get; set; }
        /// <summary>
        /// source_id and source_type are both non-nullable, so every document must have a source
        /// pair when it is saved. Neither has a navigation property.
        /// </summary>
        public int source_id { get; set; }
        public int source_type { get; set; }
        public int status { get; set; }
        public Nullable<int> control_type { get; set; }
        public Nullable<int> turnover_type { get; set; }
        public Nullable<int> budget_type { get; set; }
        public Nullable<int> contract_type { get; set; }
        /// <summary>
        /// parameter is a free string whose content this class does not interpret.
        /// </summary>
        public string parameter { get; set; }
        public Nullable<int> direction { get; set; }
        public Nullable<int> receiver_type { get; set; }
    
        public virtual ICollection<fns_file> fns_file { get; set; }
        public virtual user user { get; set; }
    }
}
