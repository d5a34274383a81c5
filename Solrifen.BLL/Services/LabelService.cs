/*
 * Provides create, read, update, delete, count and filtered search for label records, translating
 * between DAL label entities and LabelDTO objects. Every call goes through the Labels repository
 * of the supplied unit of work, and each write is followed by Database.Save so it is persisted.
 * The constructor builds a private AutoMapper instance that maps entities and filters in both
 * directions. Disposing the service disposes that unit of work, so the service owns it once it is
 * constructed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Helpers;
using AutoMapper;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Interfaces;
using Solrifen.DAL.Interfaces;
using Solrifen.DAL.Repositories;
using Solrifen.Log;

namespace Solrifen.BLL.Services
{
    public class LabelService : IService
    {
        /// <summary>
        /// Built once per instance. It maps label to LabelDTO and LabelFilter to LabelFilterDTO,
        /// each in both directions.
        /// </summary>
        private IMapper mapper;
        private IUnitOfWork Database { get; set; }
        public LabelService(IUnitOfWork uow)
        {
            Database = uow;
            var mapperConfiguration = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<DAL.Entities.label, LabelDTO>().ReverseMap();
                cfg.CreateMap<LabelFilter, LabelFilterDTO>().ReverseMap();
            });
            // Throws during construction if any destination member is left unmapped, so a new
            // entity or DTO property without a counterpart is caught here rather than silently
            // dropped.
            mapperConfiguration.AssertConfigurationIsValid();
            mapper = mapperConfiguration.CreateMapper();
        }

        public int? Create(AbstractDTO aDto)
        {
            // Stays null if anything below throws. The exception is logged and not rethrown, so
            // callers detect failure only by a null return.
            int? id = null;
            try
            {
                var dto = aDto as LabelDTO;
                var item = mapper.Map<LabelDTO, DAL.Entities.label>(dto);
                Database.Labels.Create(item);
                Database.Save();
                // Read after Save, so any key assigned during the save is the one returned.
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
            // A null id only logs a warning and deletes nothing.
            if (id != null)
            {
                Database.Labels.Delete(id.Value);
                Database.Save();
            }
            else
            {
                Util.log.Warn("id is NULL");
            }
        }

        public void Delete(IFilterDTO filter)
        {
            // The DTO filter is converted to the DAL filter type before the repository deletes the
            // matching records. Save then commits the deletion.
            Database.Labels.Delete(mapper.Map<LabelFilterDTO, LabelFilter>(filter as LabelFilterDTO));
            Database.Save();
        }

        public void Dispose()
        {
            Database.Dispose();
        }

        public AbstractDTO Get(int? id)
        {
            // Null is returned both for a null id and for an id with no record. Only the logged
            // warning tells the two apart.
            AbstractDTO result = null;
            if (id != null)
            {
                var item = Database.Labels.Get(id.Value);
                if (item != null)
                {
                    result = mapper.Map<DAL.Entities.label, LabelDTO>(item);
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
            // ToList runs the repository query once, before mapping.
            var entities = Database.Labels.GetAll().ToList();
            var dtos = mapper.Map<IEnumerable<DAL.Entities.label>, List<LabelDTO>>(entities);
            return dtos;
        }

        public void Update(AbstractDTO aDto)
        {
            LabelDTO dto = (aDto as LabelDTO);
            // The existing entity is loaded first, and the DTO's mapped members are copied onto
            // it. That same instance is then updated, not replaced.
            var item = Database.Labels.Get(dto.id);
            if (item != null)
            {
                mapper.Map(dto, item);
                Database.Labels.Update(item);
                Database.Save();
            }
            else
            {
                Util.log.Error("item is NULL");
            }
        }

        public long Count(IFilterDTO filter = null)
        {
            // A null filter is passed to the repository as null and not mapped. The default
            // argument lets callers omit it.
            if (filter == null)
                return Database.Labels.Count(null);
            else
                return Database.Labels.Count(mapper.Map<LabelFilterDTO, LabelFilter>(filter as LabelFilterDTO));
        }

        public IEnumerable<AbstractDTO> Find(IFilterDTO filter)
        {
            var convertedFilter = mapper.Map<LabelFilterDTO, LabelFilter>(filter as LabelFilterDTO);
            var findResult = Database.Labels.Find(convertedFilter);
            return mapper.Map<IEnumerable<DAL.Entities.label>, List<LabelDTO>>(findResult.ToList());
        }

        public IEnumerable<AbstractDTO> Find(IFilterDTO filter, out long count, int? skip = null, int? pageSize = null)
        {
            var convertedFilter = mapper.Map<LabelFilterDTO, LabelFilter>(filter as LabelFilterDTO);
            // skip and pageSize pass to the repository unchanged. count is whatever the repository
            // reports through its out parameter.
            var findResult = Database.Labels.Find(convertedFilter, out count, skip, pageSize);
            var resultCast = findResult.Count();
            // The List<LabelDTO> is returned as IEnumerable<AbstractDTO> through interface
            // covariance.
            var resultSerializable = mapper.Map<IEnumerable<DAL.Entities.label>, List<LabelDTO>>(findResult.ToList());
            return resultSerializable;
        }
    }
}
