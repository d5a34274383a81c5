/*
 * Configures the Entity Framework model of SolrifenContext in OnModelCreating, which EF runs when
 * it first builds the model for this context type. It turns off plural table names and adds a
 * nested convention that pairs <table>_<key> columns with their principal. It then sets the
 * primary keys the default key convention misses. The one-to-one pairs make each dependent's
 * primary key also its foreign key, and the remaining links name their foreign key columns
 * explicitly because no convention matches them.
 */
namespace Solrifen.DAL.Entities
{
    using System.Data.Entity;
    using System.Data.Entity.Core.Metadata.Edm;
    using System.Data.Entity.ModelConfiguration.Conventions;

    /// <summary>
    /// The mapping that the conventions cannot find: tables named as the entities, the keys named
    /// &lt;x&gt;_id, the one-to-one pairs and the foreign keys not named after their navigation.
    /// </summary>
    public partial class SolrifenContext
    {
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Without this, entity user would map to a table named users and batch to batches.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
            // Add puts the convention after the built-in ones, so it adds <table>_<key> matching
            // to the default foreign key discovery.
            modelBuilder.Conventions.Add<TableKeyForeignKeyConvention>();

            // EF's default key convention looks for Id or <class>Id, so a name such as batch_id
            // has to be declared.
            modelBuilder.Entity<batch>().HasKey(x => x.batch_id);
            modelBuilder.Entity<equipment>().HasKey(x => x.equipment_id);
            modelBuilder.Entity<erp>().HasKey(x => x.erp_id);
            // membership is keyed by user_id, not an id of its own, because it is the dependent
            // side of its one-to-one with user.
            modelBuilder.Entity<membership>().HasKey(x => x.user_id);
            modelBuilder.Entity<printer>().HasKey(x => x.printer_id);
            modelBuilder.Entity<role>().HasKey(x => x.role_id);
            modelBuilder.Entity<user>().HasKey(x => x.user_id);
            modelBuilder.Entity<settings>().HasKey(x => x.setting_id);

            // membership and the warehouse operations share the key of their user or warehouse row.
            modelBuilder.Entity<membership>().HasRequired(x => x.user).WithOptional(x => x.membership);
            // Required-to-optional makes the operation the dependent: its key must equal an
            // existing warehouse key, and a warehouse row has at most one operation of each kind,
            // e.g. warehouse 42 owns at most one warehouse_samples row with key 42.
            modelBuilder.Entity<warehouse_samples>().HasRequired(x => x.warehouse).WithOptional(x => x.warehouse_samples);
            modelBuilder.Entity<warehouse_repack>().HasRequired(x => x.warehouse).WithOptional(x => x.warehouse_repack);
            modelBuilder.Entity<warehouse_unpack>().HasRequired(x => x.warehouse).WithOptional(x => x.warehouse_unpack);
            modelBuilder.Entity<warehouse_pack>().HasRequired(x => x.warehouse).WithOptional(x => x.warehouse_pack);
            modelBuilder.Entity<warehouse_waste>().HasRequired(x => x.warehouse).WithOptional(x => x.warehouse_waste);
            modelBuilder.Entity<warehouse_shipment>().HasRequired(x => x.warehouse).WithOptional(x => x.warehouse_shipment);
            modelBuilder.Entity<warehouse_relabeling>().HasRequired(x => x.warehouse).WithOptional(x => x.warehouse_relabeling);
            modelBuilder.Entity<warehouse_withdrawal>().HasRequired(x => x.warehouse).WithOptional(x => x.warehouse_withdrawal);
            modelBuilder.Entity<warehouse_destruction>().HasRequired(x => x.warehouse).WithOptional(x => x.warehouse_destruction);
            modelBuilder.Entity<warehouse_move_destruction>().HasRequired(x => x.warehouse).WithOptional(x => x.warehouse_move_destruction);
            modelBuilder.Entity<warehouse_return>().HasRequired(x => x.warehouse).WithOptional(x => x.warehouse_return);

            // A batch shares the key of its order (batch_id = production.id).
            modelBuilder.Entity<batch>().HasRequired(x => x.production).WithOptional(x => x.batch);

            // Foreign keys named neither <table>_<key> nor after the key itself.
            modelBuilder.Entity<fns_user>().HasOptional(x => x.user).WithMany(x => x.fns_user).HasForeignKey(x => x.owner_id);
            // HasOptional keeps owner_id nullable, so a group with no owner loads with user null.
            modelBuilder.Entity<fns_group>().HasOptional(x => x.user).WithMany(x => x.fns_group).HasForeignKey(x => x.owner_id);
            modelBuilder.Entity<fns_group2right>().HasOptional(x => x.fns_group).WithMany(x => x.fns_group2right).HasForeignKey(x => x.group_id);
            modelBuilder.Entity<fns_group2user>().HasOptional(x => x.fns_group).WithMany(x => x.fns_group2user).HasForeignKey(x => x.group_id);
            // fns_group2user links a group to a user, so both of its columns need mapping here.
            modelBuilder.Entity<fns_group2user>().HasOptional(x => x.fns_user).WithMany(x => x.fns_group2user).HasForeignKey(x => x.user_id);
            // The custom convention would need a column name beginning warehouse_relabeling_, so
            // the shorter relabeling_id is mapped by hand; the lines below do the same for each
            // line-item table.
            modelBuilder.Entity<warehouse_relabeling2item>().HasOptional(x => x.warehouse_relabeling).WithMany(x => x.warehouse_relabeling2item).HasForeignKey(x => x.relabeling_id);
            modelBuilder.Entity<warehouse_repack2package>().HasOptional(x => x.warehouse_repack).WithMany(x => x.warehouse_repack2package).HasForeignKey(x => x.repack_id);
            modelBuilder.Entity<warehouse_return2item>().HasOptional(x => x.warehouse_return).WithMany(x => x.warehouse_return2item).HasForeignKey(x => x.return_id);
            modelBuilder.Entity<warehouse_shipment2batch>().HasOptional(x => x.warehouse_shipment).WithMany(x => x.warehouse_shipment2batch).HasForeignKey(x => x.shipment_id);
            modelBuilder.Entity<warehouse_shipment2item>().HasOptional(x => x.warehouse_shipment).WithMany(x => x.warehouse_shipment2item).HasForeignKey(x => x.shipment_id);
            modelBuilder.Entity<warehouse_withdrawal2item>().HasOptional(x => x.warehouse_withdrawal).WithMany(x => x.warehouse_withdrawal2item).HasForeignKey(x => x.withdrawal_id);
            modelBuilder.Entity<warehouse_move_destruction2item>().HasOptional(x => x.warehouse_move_destruction).WithMany(x => x.warehouse_move_destruction2item).HasForeignKey(x => x.move_destruction_id);
        }

        /// <summary>
        /// Takes a column named &lt;table&gt;_&lt;key&gt; (production_id, warehouse_shipment_id...) as the
        /// foreign key to that table.
        /// </summary>
        private class TableKeyForeignKeyConvention : ForeignKeyDiscoveryConvention
        {
            /// <summary>
            /// Returning true marks the dependent property as the foreign key to the given
            /// principal key.
            /// </summary>
            protected override bool MatchDependentKeyProperty(AssociationType associationType, AssociationEndMember dependentAssociationEnd,
                EdmProperty dependentProperty, EntityType principalEntityType, EdmProperty principalKeyProperty)
            {
                // The comparison is exact and case-sensitive: principal production with key id
                // matches only production_id, not Production_Id.
                return dependentProperty.Name == principalEntityType.Name + "_" + principalKeyProperty.Name;
            }
        }
    }
}
