/*
 * Provides create, read, update, delete, count and filtered search for production records by
 * translating between ProductionDTO and the production entity. Unlike the reversible map used for
 * documents, separate one-way maps are registered for each direction: the DTO-to-entity map leaves
 * every navigation member to the Ignore extension, while the entity-to-DTO map flattens batch,
 * user and equipment data into plain DTO members. All operations use the unit of work's
 * Productions repository and persist changes with Database.Save. Filters are mapped from
 * ProductionFilterDTO to ProductionFilter before being passed to the repository.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Linq;
using Solrifen.DAL.Interfaces;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Interfaces;
using Solrifen.DAL.Repositories;
using Solrifen.Extensions;
using Solrifen.BLL.Logic;
using Solrifen.Log;

namespace Solrifen.BLL.Services
{
    public class ProductionService : IService
    {
        /// <summary>
        /// Assigned only in the constructor and never replaced, so all calls share one mapping
        /// configuration.
        /// </summary>
        private readonly IMapper mapper;

        public IUnitOfWork Database { get; set; }

        public ProductionService(IUnitOfWork uow)
        {
            Database = uow;

            var config = new MapperConfiguration((cfg) => {

                // user, equipment, case, pallet, batch and wrapper are passed to Ignore, so
                // writing a DTO into an entity changes scalar members only.
                cfg.CreateMap<DTO.ProductionDTO, DAL.Entities.production>()
                    .Ignore(record => record.user)
                    .Ignore(record => record.equipment)
                    .Ignore(record => record.@case)
                    .Ignore(record => record.pallet)
                    .Ignore(record => record.batch)
                    .Ignore(record => record.wrapper);

                // batch_create_date and batch_user_name are passed to Ignore here, so this map
                // never fills them.
                cfg.CreateMap<DAL.Entities.production, DTO.ProductionDTO>()
                    .Ignore(record => record.batch_create_date)
                    .Ignore(record => record.batch_user_name)
                    .ForMember(d => d.batch_serial, opt => opt.MapFrom(src => src.batch != null ? src.batch.batch_serial : ""))
                    .ForMember(d => d.batch_id, opt => opt.MapFrom(src => src.batch.batch_id))
                    .ForMember(d => d.user_id, opt => opt.MapFrom(src => src.user.user_id))
                    .ForMember(d => d.user_login, opt => opt.MapFrom(src => src.user.login))
                    .ForMember(d => d.equipment_name, opt => opt.MapFrom(src => src.equipment.equipment_name))
                    .ForMember(d => d.user_name, opt => opt.MapFrom(src => (src.user != null ? src.user.first_name + " " + src.user.last_name : "")));

                // Adds the shared batch maps from AutoMappingHelper to this configuration.
                AutoMappingHelper.BatchCreateMap(cfg);

                cfg.CreateMap<DAL.Entities.user, BLL.DTO.UserDTO>()
                    .ForMember(d => d.role_name, opt => opt.MapFrom(src => src.role.role_name))
                    .Ignore(d => d.password);

                cfg.CreateMap<BLL.DTO.ProductionFilterDTO, ProductionFilter>();
            });

            // Any destination member left unmapped makes this throw, so the constructor fails
            // before the service can be used.
            config.AssertConfigurationIsValid();
            mapper = config.CreateMapper();
        }

        public void Update(AbstractDTO aDto)
        {
            var productionDTO = aDto as ProductionDTO;
            var record = Database.Productions.Get(productionDTO.id);

            if (record != null)
            {
                // The DTO's values are mapped onto the already loaded record, so ignored
                // navigation members keep their loaded values.
                mapper.Map<ProductionDTO, DAL.Entities.production>(productionDTO, record);
                Database.Productions.Update(record);
                Database.Save();
            }
            else
            {
                // When no record has that id, nothing is saved and only a warning is logged.
                Util.log.Warn("Запись с id = {0} не найдена", productionDTO.id);
            }
        }

        public int? Create(AbstractDTO aDto)
        {
            var production = aDto as ProductionDTO;
            DAL.Entities.production record = mapper.Map<ProductionDTO, DAL.Entities.production>(production);
            Database.Productions.Create(record);
            Database.Save();

            // Returned after Save so that a key assigned while saving is included.
            return record.id;
        }
        public IEnumerable<AbstractDTO> GetAll()
        {
            var productions = Database.Productions.GetAll().ToList();
            // The list is materialized before mapping, and each row becomes a ProductionDTO with
            // the flattened batch, user and equipment fields.
            return mapper.Map<IEnumerable<DAL.Entities.production>, List<BLL.DTO.ProductionDTO>>(productions);
        }

        public AbstractDTO Get(int? id)
        {
            // Null is returned both when id is null and when no record matches; the warnings tell
            // the two cases apart.
            AbstractDTO production = null;

            if (id != null)
            {
                var record = Database.Productions.Get(id.Value);

                if (record != null)
                    production = mapper.Map<DAL.Entities.production, BLL.DTO.ProductionDTO>(record);
                else
                    Util.log.Warn("Record with id {0} not found", id.Value);
            }
            else
                Util.log.Warn("id is NULL");

            return production;
        }

        public void Delete(int? id)
        {
            if (id != null)
            {
                // The repository Delete is followed by Save so the removal is persisted.
                Database.Productions.Delete(id.Value);
                Database.Save();
            }
            else
                Util.log.Warn("id is NULL");
        }

        public void Dispose()
        {
            // Disposes the unit of work held in Database along with this service.
            Database.Dispose();
        }

        public long Count(IFilterDTO filter)
        {
            // With no filter, a null IFilter is passed straight to the repository.
            if (filter == null)
                return Database.Productions.Count(null);

            DAL.Interfaces.IFilter filterRepository = mapper.Map<ProductionFilterDTO, ProductionFilter>(filter as ProductionFilterDTO);
            return Database.Productions.Count(filterRepository);
        }

        /// <summary>
        /// Paging values go to the repository unchanged, and the repository supplies the total
        /// through count.
        /// </summary>
        public IEnumerable<AbstractDTO> Find(IFilterDTO filter, out long count, int? skip = null, int? pageSize = null)
        {
            DAL.Interfaces.IFilter filterRepository = mapper.Map<ProductionFilterDTO, ProductionFilter>(filter as ProductionFilterDTO);
            var entities = Database.Productions.Find(filterRepository, out count, skip, pageSize);
            int dt = entities.Count();
            return mapper.Map<IEnumerable<DAL.Entities.production>, List<ProductionDTO>>(entities.ToList());
        }

        public IEnumerable<AbstractDTO> Find(IFilterDTO filter)
        {
            // The unpaged overload maps the filter the same way but has no count output.
            DAL.Interfaces.IFilter filterRepository = mapper.Map<ProductionFilterDTO, ProductionFilter>(filter as ProductionFilterDTO);
            var entities = Database.Productions.Find(filterRepository);
            return mapper.Map<IEnumerable<DAL.Entities.production>, List<ProductionDTO>>(entities.ToList());
        }
        public void Delete(IFilterDTO filter)
        {
            throw new NotImplementedException();
        }

    }
}
