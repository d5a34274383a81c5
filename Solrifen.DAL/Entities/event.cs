/*
 * Entity for a logged event: a timestamp, a byte event type, a description and optional source and
 * user ids.
 */
namespace Solrifen.DAL.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    public partial class @event
    {
        public int id { get; set; }
        public System.DateTime date { get; set; }
        /// <summary>
        /// source_type and source_id are a nullable pair with no navigation property. Resolving the
        /// source means querying by both values.
        /// </summary>
        public Nullable<int> source_type { get; set; }
        public Nullable<int> source_id { get; set; }
        public string description { get; set; }
        public byte event_type { get; set; }
        public Nullable<int> user_id { get; set; }
    }
}
