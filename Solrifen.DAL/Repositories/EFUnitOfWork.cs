/*
 * Gives callers one entry point to every repository over a single database context built from the
 * given connection string. Each property creates its repository on first access, hands it that
 * shared context, keeps it in a field and returns the same instance on every later read. Because
 * all repositories share the context, an entity read through one and changed through another is
 * the same tracked object. A Find that switches off automatic change detection affects every
 * repository until it restores the setting. Callers stage work through the repositories, call Save
 * to write it all, and then call Dispose, which disposes the context that every repository still
 * holds.
 */
using System;
using System.Data.Entity;
using System.Data.SqlClient;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;
using AutoMapper;

namespace Solrifen.DAL.Repositories
{
    /// <summary>
    /// Owns a single SolrifenContext that every repository it hands out shares. Entities loaded through
    /// one repository are therefore tracked for all of them, and one Save commits everything
    /// pending in a single SaveChanges call.
    /// </summary>
    public class EFUnitOfWork : IUnitOfWork
    {
        /// <summary>
        /// Created once in the constructor and never replaced, so every repository handed out keeps
        /// the same instance until Dispose.
        /// </summary>
        private readonly SolrifenContext db;
        /// <summary>
        /// Each repository field stays null until its property is first read. The ?? in the getter
        /// then builds the instance and stores it, so later reads return the same object.
        /// </summary>
        private UserRepository userRepository;
        private RoleRepository roleRepository;
        private ErpRepository erpRepository;
        private MembershipRepository memRepository;
        private BatchRepository batchRepository;
        private SnRepository snRepository;
        private SettingsRepository settingsRepository;
        private WrapperRepository wrapperRepository;
        private CaseRepository caseRepository;
        private PalletRepository palletRepository;
        private EquipmentRepository equipmentRepository;
        private PrinterRepository printerRepository;
        private ProductionRepository productionRepository;
        private LabelRepository labelRepository;
        private MedicineRepository medicineRepository;
        private Gtin2articleRepository gtin2articleRepository;
        private EventRepository eventRepository;
        private StatisticsRepository statisticsRepository;
        private FnsDocumentRepository fnsDocRepository;
        private FnsRepository fnsRepository;
        private FnsFileRepository fnsFileRepository;
        private WarehouseSamplesRepository samplesRepository;
        private WarehouseRepackRepository repackRepository;
        private WarehouseShipmentRepository shipmentRepository;
        private WarehouseShipment2batchRepository shipment2batchRepository;
        private WarehouseShipment2itemRepository shipment2itemRepository;
        private CounterpartyRepository counterpartyRepository;
        private WarehouseWasteRepository wasteRepository;
        private WarehouseRepository warehouseRepository;
        private WarehouseUnpackRepository unpackRepository;
        private WarehouseRepack2packageRepository repack2packageRepository;
        private FnsUserRepository fnsUserRepository;
        private FnsGroupRepository fnsGroupRepository;
        private FnsGroup2rightRepository fnsGroup2rightRepository;
        private FnsGroup2userRepository fnsGroup2userRepository;
        private WarehousePackRepository packRepository;
        private WarehouseRelabelingRepository relabelingRepository;
        private WarehouseRelabeling2itemRepository relabeling2ItemRepository;
        private WarehouseWithdrawalRepository withdrawalRepository;
        private WarehouseWithdrawal2itemRepository withdrawal2itemRepository;

        private WarehouseMoveDestructionRepository moveDestructionRepository;
        private WarehouseMoveDestruction2itemRepository moveDestruction2itemRepository;
        private WarehouseDestructionRepository destructionRepository;

        private WarehouseReturnRepository returnRepository;
        private WarehouseReturn2itemRepository return2itemRepository;

        /// <summary>
        /// Set by Dispose(bool) so that a second call does not dispose the context again.
        /// </summary>
        private bool disposed = false;

        public EFUnitOfWork(string connectionString)
        {
            // Each EFUnitOfWork builds its own context, so two instances track entities separately
            // and neither sees the other's unsaved changes. No repository is created here; the
            // properties build them on demand.
            db = new SolrifenContext(connectionString);
        }

        public IRepository<counterparty> Counterparties
        {
            // Exposed only as IRepository<counterparty>, so callers see just the interface
            // methods. The concrete CounterpartyRepository receives the same db that every other
            // repository here gets.
            get { return counterpartyRepository ?? (counterpartyRepository = new CounterpartyRepository(db)); }
        }

        public IRepository<warehouse_repack2package> WarehouseRepack2package
        {
            get { return repack2packageRepository ?? (repack2packageRepository = new WarehouseRepack2packageRepository(db)); }
        }

        public IRepository<warehouse> Warehouse
        {
            get { return warehouseRepository ?? (warehouseRepository = new WarehouseRepository(db)); }
        }

        public IRepository<warehouse_pack> WarehousePack
        {
            get { return packRepository ?? (packRepository = new WarehousePackRepository(db)); }
        }

        public IRepository<warehouse_relabeling> WarehouseRelabeling
        {
            get { return relabelingRepository ?? (relabelingRepository = new WarehouseRelabelingRepository(db)); }
        }

        public IRepository<warehouse_relabeling2item> WarehouseRelabeling2item
        {
            get { return relabeling2ItemRepository ?? (relabeling2ItemRepository = new WarehouseRelabeling2itemRepository(db)); }
        }

        public IRepository<user> Users
        {
            get { return userRepository ?? (userRepository = new UserRepository(db)); }
        }

        public IRepository<warehouse_waste> WarehouseWaste
        {
            get { return wasteRepository ?? (wasteRepository = new WarehouseWasteRepository(db)); }
        }

        public IRepository<warehouse_unpack> WarehouseUnpack
        {
            get { return unpackRepository ?? (unpackRepository = new WarehouseUnpackRepository(db)); }
        }

        public IRepository<Entities.@event> Events
        {
            // The @ prefix is needed because event is a C# keyword and the entity type carries
            // that name.
            get { return eventRepository ?? (eventRepository = new EventRepository(db)); }
        }

        public IRepository<Entities.membership> Memberships
        {
            get { return memRepository ?? (memRepository = new MembershipRepository(db)); }
        }

        public IRepository<Entities.gtin2article> Gtin2articles
        {
            get { return gtin2articleRepository ?? (gtin2articleRepository = new Gtin2articleRepository(db)); }
        }

        public IRepository<role> Roles
        {
            get { return roleRepository ?? (roleRepository = new RoleRepository(db)); }
        }

        public IRepository<erp> Erps
        {
            get { return erpRepository ?? (erpRepository = new ErpRepository(db)); }
        }

        public IRepository<batch> Batches
        {
            get { return batchRepository ?? (batchRepository = new BatchRepository(db)); }
        }

        public IRepository<sn> Sns
        {
            get { return snRepository ?? (snRepository = new SnRepository(db)); }
        }

        public IRepository<settings> Settings
        {
            get { return settingsRepository ?? (settingsRepository = new SettingsRepository(db)); }
        }

        public IRepository<wrapper> Wrappers
        {
            get { return wrapperRepository ?? (wrapperRepository = new WrapperRepository(db)); }
        }

        public IRepository<Entities.@case> Cases
        {
            // Uses @ for the same reason as Events, since case is a C# keyword.
            get { return caseRepository ?? (caseRepository = new CaseRepository(db)); }
        }

        public IRepository<Entities.pallet> Pallets
        {
            get { return palletRepository ?? (palletRepository = new PalletRepository(db)); }
        }

        public IRepository<Entities.equipment> Equipments
        {
            get { return equipmentRepository ?? (equipmentRepository = new EquipmentRepository(db)); }
        }

        public IRepository<Entities.printer> Printers
        {
            get { return printerRepository ?? (printerRepository = new PrinterRepository(db)); }
        }

        public IRepository<Entities.production> Productions
        {
            get { return productionRepository ?? (productionRepository = new ProductionRepository(db)); }
        }

        public IRepository<Entities.fns_document> FnsDocument
        {
            get { return fnsDocRepository ?? (fnsDocRepository = new FnsDocumentRepository(db)); }
        }

        public IRepository<Entities.label> Labels
        {
            get { return labelRepository ?? (labelRepository = new LabelRepository(db)); }
        }

        public IRepository<Entities.medicine> Medicines
        {
            get { return medicineRepository ?? (medicineRepository = new MedicineRepository(db)); }
        }

        public IRepository<Entities.StatisticsItem> Statistics
        {
            get { return statisticsRepository ?? (statisticsRepository = new StatisticsRepository(db)); }
        }

        public IRepository<Entities.fns_file> FnsFile
        {
            get { return fnsFileRepository ?? (fnsFileRepository = new FnsFileRepository(db)); }
        }

        public IRepository<Entities.warehouse_samples> WarehouseSamples
        {
            get { return samplesRepository ?? (samplesRepository = new WarehouseSamplesRepository(db)); }
        }

        public IRepository<Entities.warehouse_repack> WarehouseRepack
        {
            get { return repackRepository ?? (repackRepository = new WarehouseRepackRepository(db)); }
        }

        public IRepository<Entities.warehouse_shipment> WarehouseShipment
        {
            get { return shipmentRepository ?? (shipmentRepository = new WarehouseShipmentRepository(db)); }
        }

        public IRepository<Entities.fns_user> FnsUser
        {
            get { return fnsUserRepository ?? (fnsUserRepository = new FnsUserRepository(db)); }
        }

        public IRepository<Entities.fns_group> FnsGroup
        {
            get { return fnsGroupRepository ?? (fnsGroupRepository = new FnsGroupRepository(db)); }
        }

        public IRepository<Entities.warehouse_shipment2batch> WarehouseShipment2batch
        {
            get { return shipment2batchRepository ?? (shipment2batchRepository = new WarehouseShipment2batchRepository(db)); }
        }

        public IRepository<Entities.warehouse_shipment2item> WarehouseShipment2item
        {
            get { return shipment2itemRepository ?? (shipment2itemRepository = new WarehouseShipment2itemRepository(db)); }
        }
        public IRepository<Entities.warehouse_withdrawal2item> WarehouseWithdrawal2item
        {
            get { return withdrawal2itemRepository ?? (withdrawal2itemRepository = new WarehouseWithdrawal2itemRepository(db)); }
        }
        public IRepository<Entities.warehouse_withdrawal> WarehouseWithdrawal
        {
            get { return withdrawalRepository ?? (withdrawalRepository = new WarehouseWithdrawalRepository(db)); }
        }
        public IRepository<Entities.warehouse_move_destruction2item> WarehouseMoveDestruction2item
        {
            get { return moveDestruction2itemRepository ?? (moveDestruction2itemRepository = new WarehouseMoveDestruction2itemRepository(db)); }
        }
        public IRepository<Entities.warehouse_move_destruction> WarehouseMoveDestruction
        {
            get { return moveDestructionRepository ?? (moveDestructionRepository = new WarehouseMoveDestructionRepository(db)); }
        }
        public IRepository<Entities.warehouse_destruction> WarehouseDestruction
        {
            get { return destructionRepository ?? (destructionRepository = new WarehouseDestructionRepository(db)); }
        }
        public IRepository<Entities.warehouse_return> WarehouseReturn
        {
            get { return returnRepository ?? (returnRepository = new WarehouseReturnRepository(db)); }
        }
        public IRepository<Entities.warehouse_return2item> WarehouseReturn2item
        {
            get { return return2itemRepository ?? (return2itemRepository = new WarehouseReturn2itemRepository(db)); }
        }
        public IRepository<Entities.fns> Fns
        {
            get { return fnsRepository ?? (fnsRepository = new FnsRepository(db)); }
        }

        public IRepository<Entities.fns_group2right> FnsGroup2right
        {
            get { return fnsGroup2rightRepository ?? (fnsGroup2rightRepository = new FnsGroup2rightRepository(db)); }
        }

        public IRepository<Entities.fns_group2user> FnsGroup2user
        {
            get { return fnsGroup2userRepository ?? (fnsGroup2userRepository = new FnsGroup2userRepository(db)); }
        }

        /// <summary>
        /// Commits every pending Create, Update and Delete from all repositories. A failure throws,
        /// and the pending changes stay tracked in the context. Changes are detected first, so
        /// direct edits to tracked entities are saved even after a Find has turned
        /// AutoDetectChangesEnabled off.
        /// </summary>
        public void Save()
        {
            db.ChangeTracker.DetectChanges();
            // If SaveChanges throws, the exception goes straight to the caller. The same context
            // stays in use, so a later Save tries the same pending changes again.
            db.SaveChanges();
        }

        /// <summary>
        /// Follows the standard dispose pattern. disposing is true when the call comes from
        /// Dispose(), and only then is the managed context released. A call with false touches no
        /// managed object. The method is virtual so a subclass can add its own cleanup and call
        /// this one.
        /// </summary>
        public virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Every repository handed out holds this same instance, so none of them may be
                    // used after this point.
                    db.Dispose();
                }
            }
            // Set outside both checks, so the flag is true after any call, including one with
            // disposing false.
            this.disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            // Tells the runtime not to run a finalizer for this instance, since the cleanup has
            // already been done here.
            GC.SuppressFinalize(this);
        }
    }
}
