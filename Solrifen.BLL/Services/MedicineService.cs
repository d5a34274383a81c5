/*
 * Exposes medicine records to the business layer, mapping DAL medicine entities to MedicineDTO and
 * medicine filters to their DTO form. Each operation delegates to the Medicines repository of the
 * injected unit of work. Create, Update and both Delete overloads call Database.Save after the
 * repository call so the change is committed. Reads and searches materialize the repository
 * results with ToList before mapping them into DTO lists. The mapper is configured and validated
 * once in the constructor. Dispose forwards to the unit of work.
 */
using AutoMapper;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Interfaces;
using Solrifen.DAL.Interfaces;
using Solrifen.DAL.Repositories;
using Solrifen.Log;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solrifen.BLL.Services
{
    public class MedicineService : IService
    {
        /// <summary>
        /// Private to this instance. It holds the medicine and filter maps, each registered with
        /// ReverseMap so both directions work.
        /// </summary>
        private IMapper mapper;
        private IUnitOfWork Database { get; set; }
        public MedicineService(IUnitOfWork uow)
        {
            Database = uow;
            var mapperConfiguration = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<DAL.Entities.medicine, MedicineDTO>().ReverseMap();
                cfg.CreateMap<MedicineFilter, MedicineFilterDTO>().ReverseMap();
            });
            // Fails fast at construction if the medicine and DTO members do not line up.
            mapperConfiguration.AssertConfigurationIsValid();
            mapper = mapperConfiguration.CreateMapper();
        }

        public int? Create(AbstractDTO aDto)
        {
            // Remains null when mapping, Create or Save throws. The error is logged and swallowed,
            // so a null result means failure.
            int? id = null;
            try
            {
                var dto = aDto as MedicineDTO;
                var item = mapper.Map<MedicineDTO, DAL.Entities.medicine>(dto);
                Database.Medicines.Create(item);
                Database.Save();
                // Taken from the entity after Save, so a key set by the save is what the caller
                // receives.
                id = item.id;
            }
            catch (System.Exception exc)
            {
                Util.log.Error(exc, "FAILED! Exception!");
            }

            return id;
        }

        public void Delete(int? id)
        {
            // A null id writes a warning and returns without touching the repository.
            if (id != null)
            {
                Database.Medicines.Delete(id.Value);
                Database.Save();
            }
            else
            {
                Util.log.Warn("id is NULL");
            }
        }

        public void Delete(IFilterDTO filter)
        {
            // Removes the medicines matching the converted filter, then commits with Save.
            Database.Medicines.Delete(mapper.Map<MedicineFilterDTO, MedicineFilter>(filter as MedicineFilterDTO));
            Database.Save();
        }

        public void Dispose()
        {
            Database.Dispose();
        }

        public IEnumerable<AbstractDTO> Find(IFilterDTO filter, out long count, int? skip = null, int? pageSize = null)
        {
            var convertedFilter = mapper.Map<MedicineFilterDTO, MedicineFilter>(filter as MedicineFilterDTO);
            // skip and pageSize go straight to the repository, which also sets count through its
            // out parameter.
            var findResult = Database.Medicines.Find(convertedFilter, out count, skip, pageSize);
            var resultCast = findResult.Count();
            // Materialized and mapped into a List<MedicineDTO>, which is returned as
            // IEnumerable<AbstractDTO>.
            var resultSerializable = mapper.Map<IEnumerable<DAL.Entities.medicine>, List<MedicineDTO>>(findResult.ToList());
            return resultSerializable;
        }

        public AbstractDTO Get(int? id)
        {
            // Null is returned for a null id and also for an id that matches no record. Each case
            // logs its own warning.
            AbstractDTO result = null;
            if (id != null)
            {
                var item = Database.Medicines.Get(id.Value);
                if (item != null)
                {
                    result = mapper.Map<DAL.Entities.medicine, MedicineDTO>(item);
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
            // The repository query is executed by ToList before the entities are mapped.
            var entities = Database.Medicines.GetAll().ToList();
            var dtos = mapper.Map<IEnumerable<DAL.Entities.medicine>, List<MedicineDTO>>(entities);
            return dtos;
        }

        /// <summary>
        /// filter has no default value here, so callers must pass null explicitly to count every
        /// record.
        /// </summary>
        public long Count(IFilterDTO filter)
        {
            if (filter == null)
                return Database.Medicines.Count(null);
            else
                return Database.Medicines.Count(mapper.Map<MedicineFilterDTO, MedicineFilter>(filter as MedicineFilterDTO));
        }

        public void Update(AbstractDTO aDto)
        {
            MedicineDTO dto = (aDto as MedicineDTO);
            // The stored entity is fetched by the DTO's id, and the DTO values are mapped onto it
            // in place before the update. If no record is found, an error is logged and nothing is
            // saved.
            var item = Database.Medicines.Get(dto.id);
            if (item != null)
            {
                mapper.Map(dto, item);
                Database.Medicines.Update(item);
                Database.Save();
            }
            else
            {
                Util.log.Error("item is NULL");
            }
        }


        public IEnumerable<AbstractDTO> Find(IFilterDTO filter)
        {
            // The filter DTO is converted to the DAL MedicineFilter before searching. The matches
            // are materialized and mapped to DTOs.
            var convertedFilter = mapper.Map<MedicineFilterDTO, MedicineFilter>(filter as MedicineFilterDTO);
            var findResult = Database.Medicines.Find(convertedFilter);
            return mapper.Map<IEnumerable<DAL.Entities.medicine>, List<MedicineDTO>>(findResult.ToList());
        }
    }
}
