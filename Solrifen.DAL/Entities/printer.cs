/*
 * Entity for a printer: a type byte, a name, an ip and an optional port, with no relations.
 */
namespace Solrifen.DAL.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    public partial class printer
    {
        public int printer_id { get; set; }
        public byte printer_type { get; set; }
        public string printer_name { get; set; }
        public string ip { get; set; }
        public Nullable<int> port { get; set; }
    }
}
