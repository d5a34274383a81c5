/*
 * Entity Framework context that maps one DbSet to each entity type, so queries and saves for every
 * table go through a single SolrifenContext instance. Both constructors set the same command
 * timeout on the underlying Database. The parameterless constructor reads its connection from
 * configuration, and the string constructor lets a caller choose a different database.
 */
namespace Solrifen.DAL.Entities
{
    using System.Data.Common;
    using System.Data.Entity;
    
    public partial class SolrifenContext : DbContext
    {
        /// <summary>
        /// Reads the connection string named SolrifenContext from the application config file.
        /// </summary>
        public SolrifenContext()
            : base("name=SolrifenContext")
        {
            // CommandTimeout is in seconds, so 240 gives each command up to four minutes. Each
            // constructor sets it separately, so any new constructor must set it again.
            this.Database.CommandTimeout = 240;
        }
    
        /// <summary>
        /// conf goes to DbContext unchanged. DbContext accepts either a full connection string or a
        /// "name=..." reference to a configured entry.
        /// </summary>
        public SolrifenContext(string conf)
            : base(conf)
        {
            this.Database.CommandTimeout = 240;
        }
    
        /// <summary>
        /// Each property has the same name as its entity type, so code reads db.batch, db.sn and so
        /// on. Being virtual, a derived context can override the sets.
        /// </summary>
        public virtual DbSet<batch> batch { get; set; }
        public virtual DbSet<equipment> equipment { get; set; }
        public virtual DbSet<erp> erp { get; set; }
        /// <summary>
        /// The @ prefix is needed because event is a C# keyword; the property and type are still
        /// named event.
        /// </summary>
        public virtual DbSet<@event> @event { get; set; }
        public virtual DbSet<gtin2article> gtin2article { get; set; }
        public virtual DbSet<label> label { get; set; }
        public virtual DbSet<medicine> medicine { get; set; }
        public virtual DbSet<membership> membership { get; set; }
        public virtual DbSet<printer> printer { get; set; }
        public virtual DbSet<role> role { get; set; }
        public virtual DbSet<user> user { get; set; }
        public virtual DbSet<warehouse> warehouse { get; set; }
        public virtual DbSet<warehouse_pack> warehouse_pack { get; set; }
        public virtual DbSet<warehouse_repack> warehouse_repack { get; set; }
        public virtual DbSet<warehouse_repack2package> warehouse_repack2package { get; set; }
        public virtual DbSet<warehouse_samples> warehouse_samples { get; set; }
        public virtual DbSet<warehouse_unpack> warehouse_unpack { get; set; }
        public virtual DbSet<warehouse_waste> warehouse_waste { get; set; }
        public virtual DbSet<warehouse_shipment> warehouse_shipment { get; set; }
        public virtual DbSet<warehouse_shipment2batch> warehouse_shipment2batch { get; set; }
        public virtual DbSet<warehouse_shipment2item> warehouse_shipment2item { get; set; }
        public virtual DbSet<fns_document> fns_document { get; set; }
        public virtual DbSet<fns_file> fns_file { get; set; }
        public virtual DbSet<fns_group> fns_group { get; set; }
        public virtual DbSet<fns_group2right> fns_group2right { get; set; }
        public virtual DbSet<fns_group2user> fns_group2user { get; set; }
        public virtual DbSet<fns_user> fns_user { get; set; }
        public virtual DbSet<fns> fns { get; set; }
        public virtual DbSet<order> order { get; set; }
        public virtual DbSet<production> production { get; set; }
        public virtual DbSet<warehouse_relabeling> warehouse_relabeling { get; set; }
        public virtual DbSet<sn> sn { get; set; }
        public virtual DbSet<warehouse_relabeling2item> warehouse_relabeling2item { get; set; }
        public virtual DbSet<warehouse_withdrawal2item> warehouse_withdrawal2item { get; set; }
        public virtual DbSet<warehouse_withdrawal> warehouse_withdrawal { get; set; }
        public virtual DbSet<counterparty> counterparty { get; set; }
        public virtual DbSet<warehouse_move_destruction> warehouse_move_destruction { get; set; }
        public virtual DbSet<warehouse_move_destruction2item> warehouse_move_destruction2item { get; set; }
        public virtual DbSet<@case> @case { get; set; }
        public virtual DbSet<pallet> pallet { get; set; }
        public virtual DbSet<wrapper> wrapper { get; set; }
        public virtual DbSet<warehouse_return> warehouse_return { get; set; }
        public virtual DbSet<warehouse_return2item> warehouse_return2item { get; set; }
        public virtual DbSet<warehouse_destruction> warehouse_destruction { get; set; }
        public virtual DbSet<settings> settings { get; set; }
    }
}
