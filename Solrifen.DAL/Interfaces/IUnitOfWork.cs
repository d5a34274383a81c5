/*
 * Gathers one IRepository per entity type behind a single disposable object, so callers reach
 * every table, including each warehouse document and line type, through one instance and call Save
 * once their changes are made.
 */
namespace Solrifen.DAL.Interfaces
{
    using System;

    using Solrifen.DAL.Entities;

    /// <summary>
    /// Because it extends IDisposable, its lifetime can be scoped with a using statement.
    /// </summary>
    public interface IUnitOfWork : IDisposable
    {
        IRepository<role> Roles { get; }
        IRepository<user> Users { get; }
        IRepository<erp> Erps { get; }
        IRepository<fns> Fns { get; }
        IRepository<membership> Memberships { get; }
        IRepository<batch> Batches { get; }
        IRepository<sn> Sns { get; }
        IRepository<settings> Settings { get; }
        IRepository<wrapper> Wrappers { get; }
        IRepository<@case> Cases { get; }
        IRepository<pallet> Pallets { get; }
        IRepository<equipment> Equipments { get; }
        IRepository<printer> Printers { get; }
        IRepository<production> Productions { get; }
        IRepository<label> Labels { get; }
        IRepository<medicine> Medicines { get; }
        IRepository<gtin2article> Gtin2articles { get; }
        IRepository<@event> Events { get; }
        IRepository<StatisticsItem> Statistics { get; }

        IRepository<fns_document> FnsDocument { get; }
        IRepository<fns_file> FnsFile { get; }


        /// <summary>
        /// Each warehouse document has its own repository. Where a document has lines, a separate
        /// repository serves its 2item, 2batch or 2package rows, so headers and lines are written
        /// through different properties.
        /// </summary>
        IRepository<warehouse_samples> WarehouseSamples { get; }         
        IRepository<warehouse_repack> WarehouseRepack { get; }
        IRepository<warehouse_shipment> WarehouseShipment { get; }
        IRepository<warehouse_shipment2batch> WarehouseShipment2batch { get; }
        IRepository<warehouse_shipment2item> WarehouseShipment2item { get; }
        /// <summary>
        /// Counterparties is a repository of its own. The shipment, return and move-destruction
        /// entities keep customer or counterparty fields as plain strings and do not reference it.
        /// </summary>
        IRepository<counterparty> Counterparties { get; }
        IRepository<warehouse_waste> WarehouseWaste { get; }
        IRepository<warehouse_unpack> WarehouseUnpack { get; }
        IRepository<warehouse> Warehouse { get; } 
        IRepository<warehouse_repack2package> WarehouseRepack2package { get; }
        IRepository<fns_user> FnsUser { get; }
        IRepository<fns_group> FnsGroup { get; }
        IRepository<fns_group2right> FnsGroup2right { get; }
        IRepository<fns_group2user> FnsGroup2user { get; }
        IRepository<warehouse_pack> WarehousePack { get; }
        IRepository<warehouse_relabeling> WarehouseRelabeling { get; }
        IRepository<warehouse_relabeling2item> WarehouseRelabeling2item { get; }
        IRepository<warehouse_withdrawal> WarehouseWithdrawal { get; }
        IRepository<warehouse_withdrawal2item> WarehouseWithdrawal2item { get; }
        IRepository<warehouse_move_destruction> WarehouseMoveDestruction { get; } 
        IRepository<warehouse_move_destruction2item> WarehouseMoveDestruction2item { get; }         
        IRepository<warehouse_return> WarehouseReturn { get; }
        IRepository<warehouse_return2item> WarehouseReturn2item { get; }
        IRepository<warehouse_destruction> WarehouseDestruction { get; }  
        
        /// <summary>
        /// This method takes no arguments and returns nothing, so a failed save can only surface as
        /// an exception.
        /// </summary>
        void Save();
    }
}
