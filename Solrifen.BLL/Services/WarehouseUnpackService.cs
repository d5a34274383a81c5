/*
 * Creates, reads, updates, deletes and searches warehouse unpack records over the WarehouseUnpack
 * repository of the injected unit of work, following the same IService pattern as the pack
 * service. Unlike that service, this one configures the entity map itself. Reading an unpack
 * record flattens the serial of its batch and the product name of that batch's production into the
 * DTO. Each write is followed by Database.Save. A null id or a missing record is logged and gives
 * null or no change, and deleting by filter always throws.
 */
namespace Solrifen.BLL.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using AutoMapper;
    using Log;
    using DAL.Interfaces;
    using DAL.Repositories;
    using DAL.Entities;
    using DTO;
    using Logic;
    using Extensions;
    using Interfaces;

    public class WarehouseUnpackService : IService
    {
        private IMapper mapper;

        public IUnitOfWork Database { get; set; }

        public WarehouseUnpackService(IUnitOfWork uow)
        {
            Database = uow;

            MapperConfiguration config = new MapperConfiguration(cfg =>
            {
                // Both flattened members navigate through batch, so mapping an entity to a DTO
                // reads batch and batch.production. The reverse direction passes batch through the
                // Ignore extension, and PreserveReferences is set on both directions.
                cfg.CreateMap<warehouse_unpack, WarehouseUnpackDTO>()
                    .ForMember(d => d.batch_serial, opt => opt.MapFrom(src => src.batch.batch_serial))
                    .ForMember(d => d.product_name, opt => opt.MapFrom(src => src.batch.production.product_name))
                    .PreserveReferences()
                    .ReverseMap()
                    .Ignore(x => x.batch)
                    .PreserveReferences();

                // Declared from filter to DTO, with ReverseMap supplying the DTO-to-filter
                // direction that Count and both Find overloads use.
                cfg.CreateMap<WarehouseUnpackFilter, WarehouseUnpackFilterDTO>().ReverseMap();

                AutoMappingHelper.WarehouseCreateMap(cfg);
            });

            // Checks the custom unpack map together with the warehouse helper maps; an unmapped
            // member in either one throws here.
            config.AssertConfigurationIsValid();
            mapper = config.CreateMapper();
        }

        public long Count(Interfaces.IFilterDTO filter = null)
        {
            if (filter == null)
            {
                return Database.WarehouseUnpack.Count(null);
            }

            return Database.WarehouseUnpack.Count(mapper.Map<WarehouseUnpackFilterDTO, WarehouseUnpackFilter>(filter as WarehouseUnpackFilterDTO));
        }

        /// <summary>
        /// The entity comes from the reverse map, and its id is read after Save, so a key assigned
        /// while saving is returned.
        /// </summary>
        public int? Create(AbstractDTO aDto)
        {
            WarehouseUnpackDTO dto = aDto as WarehouseUnpackDTO;
            var entityForAdd = mapper.Map<WarehouseUnpackDTO, warehouse_unpack>(dto);

            Database.WarehouseUnpack.Create(entityForAdd);
            Database.Save();

            return entityForAdd.id;
        }

        public void Delete(Interfaces.IFilterDTO filter)
        {
            throw new System.NotSupportedException("Delete by filter is not supported");
        }

        /// <summary>
        /// A null id logs a warning and skips both the delete and the save.
        /// </summary>
        public void Delete(int? id)
        {
            if (id.HasValue)
            {
                Database.WarehouseUnpack.Delete(id.Value);
                Database.Save();
            }
            else
            {
                Util.log.Warn("id is NULL");
            }
        }

        public void Dispose()
        {
            Database.Dispose();
        }

        public IEnumerable<AbstractDTO> Find(Interfaces.IFilterDTO filter)
        {
            IFilter f = mapper.Map<WarehouseUnpackFilterDTO, WarehouseUnpackFilter>(filter as WarehouseUnpackFilterDTO);

            IEnumerable<warehouse_unpack> list = Database.WarehouseUnpack.Find(f);
            return mapper.Map<IEnumerable<warehouse_unpack>, List<WarehouseUnpackDTO>>(list.ToList());
        }

        /// <summary>
        /// skip and pageSize go to the repository unchanged, and the total is returned through
        /// count.
        /// </summary>
        public IEnumerable<AbstractDTO> Find(Interfaces.IFilterDTO filter, out long count, int? skip = null, int? pageSize = null)
        {
            IFilter f = mapper.Map<WarehouseUnpackFilterDTO, WarehouseUnpackFilter>(filter as WarehouseUnpackFilterDTO);

            IEnumerable<warehouse_unpack> list = Database.WarehouseUnpack.Find(f, out count, skip, pageSize);

            // evaluate count
            var cnt = list.Count();

            return mapper.Map<IEnumerable<warehouse_unpack>, List<WarehouseUnpackDTO>>(list.ToList());
        }

        /// <summary>
        /// Returns null for a null id or an unknown id, logging each case as a warning.
        /// </summary>
        public AbstractDTO Get(int? id)
        {
            AbstractDTO result = null;

            if (id.HasValue)
            {
                warehouse_unpack entityResult = Database.WarehouseUnpack.Get(id.Value);

                if (entityResult != null)
                {
                    result = mapper.Map<warehouse_unpack, WarehouseUnpackDTO>(entityResult);
                }
                else
                {
                    Util.log.Warn("Record with id {0} not found", id.Value);
                }
            }
            else
            {
                Util.log.Warn("id is NULL");
            }

            return result;
        }

        /// <summary>
        /// ToList runs the query once; mapping then reads batch on each record to fill the
        /// flattened fields.
        /// </summary>
        public IEnumerable<AbstractDTO> GetAll()
        {
            List<warehouse_unpack> list = Database.WarehouseUnpack.GetAll().ToList();
            return mapper.Map<IEnumerable<warehouse_unpack>, List<WarehouseUnpackDTO>>(list);
        }

        /// <summary>
        /// Maps onto the loaded entity instead of attaching a new one; an unknown dto.id is only
        /// logged, and nothing is saved.
        /// </summary>
        public void Update(AbstractDTO aDto)
        {
            WarehouseUnpackDTO dto = aDto as WarehouseUnpackDTO;

            warehouse_unpack entity = Database.WarehouseUnpack.Get(dto.id);
            if (entity != null)
            {
                mapper.Map(dto, entity);

                Database.WarehouseUnpack.Update(entity);
                Database.Save();
            }
            else
            {
                Util.log.Warn("Запись с id = {0} не найдена", dto.id);
            }

        }
    }
}
