/*
 * Entity for a label: a name, a data string, an optional edit date and preview image bytes.
 */
namespace Solrifen.DAL.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    public partial class label
    {
        public int id { get; set; }
        public string name { get; set; }
        public string data { get; set; }
        public Nullable<System.DateTime> edit_date { get; set; }
        /// <summary>
        /// preview is a raw byte array and may be null when no preview has been stored.
        /// </summary>
        public byte[] preview { get; set; }
    }
}
