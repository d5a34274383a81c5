/*
 * Entity holding a counterparty's name, tax identifiers and address, with no navigation
 * properties.
 */
namespace Solrifen.DAL.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    public partial class counterparty
    {
        public int id { get; set; }
        public string name { get; set; }
        public string address { get; set; }
        public string inn { get; set; }
        public string identifier { get; set; }
        public string kpp { get; set; }
        public Nullable<int> form { get; set; }
        /// <summary>
        /// The address is stored both as one address string and split into postal_code, city,
        /// street, building, flat and region. This class does nothing to keep the two forms in
        /// step.
        /// </summary>
        public string fias_aoguid { get; set; }
        public string fias_houseguid { get; set; }
        public string postal_code { get; set; }
        public string city { get; set; }
        public string street { get; set; }
        public string building { get; set; }
        public string flat { get; set; }
        public string region { get; set; }
    }
}
