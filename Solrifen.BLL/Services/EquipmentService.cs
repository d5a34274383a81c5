/*
 * Exposes equipment records to callers as EquipmentDTO objects through the IService contract,
 * converting between DTOs and equipment entities with an AutoMapper instance built once in the
 * constructor. Every operation goes through the Equipments repository of the unit of work passed
 * in, and each write by id follows the repository call with Database.Save(). Filters arrive as
 * IFilterDTO, are cast to EquipmentFilterDTO and mapped to the data layer's EquipmentFilter before
 * they reach the repository. Dispose disposes that unit of work, so any other holder of it loses
 * it as well.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Linq;
using Solrifen.DAL.Interfaces;
using Solrifen.BLL.Interfaces;
using Solrifen.BLL.DTO;
using Solrifen.DAL.Repositories;
using Solrifen.Log;
using Solrifen.DAL.Entities;
using Solrifen.Extensions;

namespace Solrifen.BLL.Services
{
    public class EquipmentService : IService, IDisposable
    {
        /// <summary>
        /// Unit of work given to the constructor; it is the only data access path here and is
        /// disposed together with the service.
        /// </summary>
        private IUnitOfWork Database { get; set; }
        private IMapper mapper;

        public EquipmentService(IUnitOfWork uow)
        {
            this.Database = uow;

            // The mapping configuration is private to this service; the equipment-to-DTO map is
            // reversed so Create and Update can map DTOs back, and the Ignore extension is applied
            // to production on that reverse side.
            var config = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<equipment, EquipmentDTO>()
                .ReverseMap()
                .Ignore(r => r.production);

                cfg.CreateMap<EquipmentFilterDTO, EquipmentFilter>();
            });
            // AssertConfigurationIsValid throws here at construction if a destination member is
            // left unmapped, rather than failing on a later Map call.
            config.AssertConfigurationIsValid();
            mapper = config.CreateMapper();
        }

        /// <summary>
        /// Returns the new record's equipment_id as read from the entity after Save, or null when
        /// any step throws; the exception is logged and not rethrown.
        /// </summary>
        public int? Create(AbstractDTO aDto)
        {
            int? result = null;
            try
            {
                var dto = aDto as EquipmentDTO;
                var entity = mapper.Map<EquipmentDTO, equipment>(dto);

                Database.Equipments.Create(entity);
                Database.Save();

                result = entity.equipment_id;

            }
            catch (Exception ex)
            {
                Util.log.Error((Exception)ex, "FAILED! Exception!");
            }
            return result;
        }


        /// <summary>
        /// A null id only logs a warning; nothing is deleted or saved.
        /// </summary>
        public void Delete(int? id)
        {
            if (id.HasValue)
            {
                Database.Equipments.Delete(id.Value);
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

        /// <summary>
        /// count is taken straight from the repository's out parameter, while the returned list
        /// holds the items the repository returns for skip and pageSize; they are materialized with
        /// ToList before mapping to DTOs.
        /// </summary>
        public IEnumerable<AbstractDTO> Find(IFilterDTO filter, out long count, int? skip = null, int? pageSize = null)
        {
            var f = mapper.Map<EquipmentFilter>(filter as EquipmentFilterDTO);

            var items = Database.Equipments.Find(f, out count, skip, pageSize);
            var total = items.Count();

            return mapper.Map<IEnumerable<equipment>, List<EquipmentDTO>>(items.ToList());
        }

        /// <summary>
        /// Returns null both for a null id and for an id with no row, logging a different warning
        /// for each case.
        /// </summary>
        public AbstractDTO Get(int? id)
        {
            AbstractDTO result = null;

            if (id != null)
            {
                var item = Database.Equipments.Get(id.Value);
                if (item != null)
                {
                    result = mapper.Map<equipment, EquipmentDTO>(item);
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
            var items = Database.Equipments.GetAll().ToList();

            return mapper.Map<IEnumerable<equipment>, List<EquipmentDTO>>(items);
        }

        /// <summary>
        /// A null filter counts all equipment rows without building an EquipmentFilter; otherwise
        /// the filter is mapped as in Find.
        /// </summary>
        public long Count(IFilterDTO filter)
        {
            if (filter == null)
            {
                return Database.Equipments.Count();
            }

            var f = mapper.Map<EquipmentFilter>(filter as EquipmentFilterDTO);
            var result = Database.Equipments.Count(f);

            return result;
        }

        /// <summary>
        /// Loads the stored entity by the DTO's equipment_id and copies the DTO onto it with
        /// mapper.Map(source, destination), so that instance is changed in place before Update and
        /// Save; if no row has that id, only an error is logged.
        /// </summary>
        public void Update(AbstractDTO aDto)
        {
            var item = aDto as EquipmentDTO;

            var entity = Database.Equipments.Get(item.equipment_id);

            if (entity != null)
            {
                mapper.Map(item, entity);
                Database.Equipments.Update(entity);
                Database.Save();
            }
            else
            {
                Util.log.Error("item is NULL");
            }

        }

        /// <summary>
        /// Unpaged variant: returns every match for the filter, with no count.
        /// </summary>
        public IEnumerable<AbstractDTO> Find(IFilterDTO filter)
        {
            var f = mapper.Map<EquipmentFilter>(filter as EquipmentFilterDTO);
            var entities = Database.Equipments.Find(f);
            var result = mapper.Map<IEnumerable<equipment>, List<EquipmentDTO>>(entities.ToList());

            return result;
        }

        public void Delete(IFilterDTO filter)
        {
            throw new NotImplementedException();
        }
    }
}
