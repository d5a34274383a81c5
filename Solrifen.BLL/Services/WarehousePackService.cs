/*
 * Creates, reads, updates, deletes and searches warehouse pack records, implementing IService over
 * the WarehousePack repository of the injected unit of work. Callers pass AbstractDTO and
 * IFilterDTO values, which are cast to WarehousePackDTO and WarehousePackFilterDTO and converted
 * by a mapper configured in the constructor from the shared helper maps. Each write is followed by
 * Database.Save. A null id or a missing record is logged as a warning and gives null or no change
 * rather than an exception. Deleting by filter always throws.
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
    using Interfaces;

    public class WarehousePackService : IService
    {
        private IMapper mapper;

        /// <summary>
        /// Public and settable, so the unit of work can be replaced after construction; Dispose
        /// disposes whichever instance it holds at that time.
        /// </summary>
        public IUnitOfWork Database { get; set; }

        public WarehousePackService(IUnitOfWork uow)
        {
            Database = uow;

            MapperConfiguration config = new MapperConfiguration(cfg =>
            {
                // filter
                cfg.CreateMap<WarehousePackFilterDTO, WarehousePackFilter>();

                // All helper maps go into one configuration, so the validity check below covers
                // every one of them and they share a single mapper.
                AutoMappingHelper.WarehouseCreateMap(cfg);
                AutoMappingHelper.WarehousePackCreateMap(cfg);
                AutoMappingHelper.BatchCreateMap(cfg);
            });

            config.AssertConfigurationIsValid();
            mapper = config.CreateMapper();
        }

        public long Count(Interfaces.IFilterDTO filter = null)
        {
            if (filter == null)
            {
                return Database.WarehousePack.Count(null);
            }

            return Database.WarehousePack.Count(mapper.Map<WarehousePackFilterDTO, WarehousePackFilter>(filter as WarehousePackFilterDTO));
        }

        /// <summary>
        /// The id is read after Save, so a key assigned while saving is what the caller receives.
        /// </summary>
        public int? Create(AbstractDTO aDto)
        {
            WarehousePackDTO dto = aDto as WarehousePackDTO;
            var entityForAdd = mapper.Map<WarehousePackDTO, warehouse_pack>(dto);

            Database.WarehousePack.Create(entityForAdd);
            Database.Save();

            return entityForAdd.id;
        }

        public void Delete(Interfaces.IFilterDTO filter)
        {
            throw new System.NotSupportedException("Delete by filter is not supported");
        }

        /// <summary>
        /// A null id is only logged; nothing is deleted or saved.
        /// </summary>
        public void Delete(int? id)
        {
            if (id.HasValue)
            {
                Database.WarehousePack.Delete(id.Value);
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
            IFilter f = mapper.Map<WarehousePackFilterDTO, WarehousePackFilter>(filter as WarehousePackFilterDTO);

            IEnumerable<warehouse_pack> list = Database.WarehousePack.Find(f);
            return mapper.Map<IEnumerable<warehouse_pack>, List<WarehousePackDTO>>(list.ToList());
        }

        /// <summary>
        /// The total comes from the repository through the out parameter, and skip and pageSize are
        /// passed through unchanged.
        /// </summary>
        public IEnumerable<AbstractDTO> Find(Interfaces.IFilterDTO filter, out long count, int? skip = null, int? pageSize = null)
        {
            IFilter f = mapper.Map<WarehousePackFilterDTO, WarehousePackFilter>(filter as WarehousePackFilterDTO);

            IEnumerable<warehouse_pack> list = Database.WarehousePack.Find(f, out count, skip, pageSize);

            // evaluate count
            var cnt = list.Count();

            return mapper.Map<IEnumerable<warehouse_pack>, List<WarehousePackDTO>>(list.ToList());
        }

        /// <summary>
        /// Returns null both for a null id and for an id with no record, logging a warning in each
        /// case.
        /// </summary>
        public AbstractDTO Get(int? id)
        {
            AbstractDTO result = null;

            if (id.HasValue)
            {
                warehouse_pack entityResult = Database.WarehousePack.Get(id.Value);

                if (entityResult != null)
                {
                    result = mapper.Map<warehouse_pack, WarehousePackDTO>(entityResult);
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

        public IEnumerable<AbstractDTO> GetAll()
        {
            List<warehouse_pack> list = Database.WarehousePack.GetAll().ToList();
            return mapper.Map<IEnumerable<warehouse_pack>, List<WarehousePackDTO>>(list);
        }

        /// <summary>
        /// The DTO's values are mapped onto the loaded entity; if no record has dto.id, a warning
        /// is logged and nothing is saved.
        /// </summary>
        public void Update(AbstractDTO aDto)
        {
            WarehousePackDTO dto = aDto as WarehousePackDTO;

            warehouse_pack entity = Database.WarehousePack.Get(dto.id);
            if (entity != null)
            {
                mapper.Map(dto, entity);

                Database.WarehousePack.Update(entity);
                Database.Save();
            }
            else
            {
                Util.log.Warn("Запись с id = {0} не найдена", dto.id);
            }

        }
    }
}
