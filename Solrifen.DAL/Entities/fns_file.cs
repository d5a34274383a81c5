/*
 * Entity for an fns_file row: file content, a status, external request and document ids, and an
 * optional link to its fns_document.
 */
namespace Solrifen.DAL.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    public partial class fns_file
    {
        public int id { get; set; }
        /// <summary>
        /// The id is nullable, so a file can be stored without belonging to any document.
        /// </summary>
        public Nullable<int> fns_document_id { get; set; }
        public string file { get; set; }
        public Nullable<int> status { get; set; }
        /// <summary>
        /// request_id and document_id are strings and are separate from the int id key.
        /// </summary>
        public string request_id { get; set; }
        public string document_id { get; set; }
        public Nullable<int> doc_type { get; set; }
    
        public virtual fns_document fns_document { get; set; }
    }
}
