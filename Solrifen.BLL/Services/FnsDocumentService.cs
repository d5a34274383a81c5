/*
 * Provides create, read, update, delete, count and filtered search for fns_document records by
 * translating between FnsDocumentDTO and the fns_document entity. Each instance builds its own
 * AutoMapper configuration in the constructor and keeps the result in a private mapper. Every
 * operation goes through the injected unit of work's FnsDocument repository, and changes are
 * written with Database.Save. Filters arrive as FnsDocumentFilterDTO and are mapped to
 * FnsDocumentFilter before being passed to the repository.
 */
using AutoMapper;
using Solrifen.DAL.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Interfaces;
using Solrifen.DAL.Repositories;
using Solrifen.Extensions;
using Solrifen.BLL.Logic;
using Solrifen.Log;

namespace Solrifen.BLL.Services
{
    public class FnsDocumentService : IService
    {
        public IUnitOfWork Database { get; set; }
        /// <summary>
        /// Built once per service instance in the constructor; every mapping call below depends on
        /// the maps registered there.
        /// </summary>
        private IMapper mapper;

        public FnsDocumentService(IUnitOfWork uow)
        {
            Database = uow;

            var config = new MapperConfiguration((cfg) => {

                // The DTO-to-entity direction passes user and fns_file to the Ignore extension.
                // After ReverseMap, the entity-to-DTO direction builds user_name from the user's
                // names, so first_name "A" and last_name "B" give "A B", and a null user gives "".
                cfg.CreateMap<BLL.DTO.FnsDocumentDTO, DAL.Entities.fns_document>()
                    .Ignore(record => record.user)
                    .Ignore(record => record.fns_file)
                    .ReverseMap()
                        .ForMember(d => d.user_name, opt => opt.MapFrom(src => (src.user != null ? src.user.first_name + " " + src.user.last_name : "")));

                // Registers the batch-related maps kept by AutoMappingHelper inside this same
                // configuration.
                AutoMappingHelper.BatchCreateMap(cfg);

                // role_name is read from the user's role, and the DTO's password member is passed
                // to Ignore.
                cfg.CreateMap<DAL.Entities.user, BLL.DTO.UserDTO>()
                    .ForMember(d => d.role_name, opt => opt.MapFrom(src => src.role.role_name))
                    .Ignore(d => d.password);

                cfg.CreateMap<BLL.DTO.FnsDocumentFilterDTO, FnsDocumentFilter>();
            });

            // Throws during construction if any map leaves a destination member unmapped, so a
            // service with an incomplete mapping is never created.
            config.AssertConfigurationIsValid();
            mapper = config.CreateMapper();
        }

        public void Update(AbstractDTO aDto)
        {
            var fnsDocumentDTO = aDto as FnsDocumentDTO;
            var record = Database.FnsDocument.Get(fnsDocumentDTO.id);

            if (record != null)
            {
                // Copies the DTO's values onto the record already loaded from the repository
                // rather than onto a new object; members excluded in the DTO-to-entity map keep
                // their loaded values.
                mapper.Map<FnsDocumentDTO, DAL.Entities.fns_document>(fnsDocumentDTO, record);
                Database.FnsDocument.Update(record);
                Database.Save();
            }
            else
            {
                // A missing record is only logged; nothing is updated or saved.
                Util.log.Warn("Запись с id = {0} не найдена", fnsDocumentDTO.id);
            }
        }

        public int? Create(AbstractDTO aDto)
        {
            var fnsDocument = aDto as FnsDocumentDTO;
            // The DTO-to-entity map is used, so the navigation members passed to Ignore are not
            // set on the new record.
            DAL.Entities.fns_document record = mapper.Map<FnsDocumentDTO, DAL.Entities.fns_document>(fnsDocument);
            Database.FnsDocument.Create(record);
            Database.Save();

            // The id is read only after Save, so any key assigned while saving is returned.
            return record.id;
        }

        public IEnumerable<AbstractDTO> GetAll()
        {
            var fnsDocuments = Database.FnsDocument.GetAll().ToList();
            // The list is materialized with ToList before mapping, and each entity becomes a
            // FnsDocumentDTO returned as AbstractDTO.
            return mapper.Map<IEnumerable<DAL.Entities.fns_document>, List<FnsDocumentDTO>>(fnsDocuments);
        }

        public AbstractDTO Get(int? id)
        {
            // Stays null for both a null id and a missing record; the two cases log different
            // warnings.
            AbstractDTO fnsDocument = null;

            if (id != null)
            {
                var record = Database.FnsDocument.Get(id.Value);

                if (record != null)
                    fnsDocument = mapper.Map<DAL.Entities.fns_document, FnsDocumentDTO>(record);
                else
                    Util.log.Warn("Record with id {0} not found", id.Value);
            }
            else
                Util.log.Warn("id is NULL");

            return fnsDocument;
        }

        public void Delete(int? id)
        {
            if (id != null)
            {
                // Save follows Delete so the removal is written; a null id only logs a warning.
                Database.FnsDocument.Delete(id.Value);
                Database.Save();
            }
            else
                Util.log.Warn("id is NULL");
        }

        public void Dispose()
        {
            // Disposing the service also disposes the shared unit of work.
            Database.Dispose();
        }

        public long Count(IFilterDTO filter)
        {
            // A null filter is passed to the repository as a null IFilter instead of being mapped.
            if (filter == null)
                return Database.FnsDocument.Count(null);

            DAL.Interfaces.IFilter filterRepository = mapper.Map<FnsDocumentFilterDTO, FnsDocumentFilter>(filter as FnsDocumentFilterDTO);
            return Database.FnsDocument.Count(filterRepository);
        }

        /// <summary>
        /// skip and pageSize go unchanged to the repository, which also sets count through the out
        /// parameter.
        /// </summary>
        public IEnumerable<AbstractDTO> Find(IFilterDTO filter, out long count, int? skip = null, int? pageSize = null)
        {
            DAL.Interfaces.IFilter filterRepository = mapper.Map<FnsDocumentFilterDTO, FnsDocumentFilter>(filter as FnsDocumentFilterDTO);
            var entities = Database.FnsDocument.Find(filterRepository, out count, skip, pageSize);
            int dt = entities.Count();
            return mapper.Map<IEnumerable<DAL.Entities.fns_document>, List<FnsDocumentDTO>>(entities.ToList());
        }

        public IEnumerable<AbstractDTO> Find(IFilterDTO filter)
        {
            DAL.Interfaces.IFilter filterRepository = mapper.Map<FnsDocumentFilterDTO, FnsDocumentFilter>(filter as FnsDocumentFilterDTO);
            var entities = Database.FnsDocument.Find(filterRepository);
            return mapper.Map<IEnumerable<DAL.Entities.fns_document>, List<FnsDocumentDTO>>(entities.ToList());
        }

        public void Delete(IFilterDTO filter)
        {
            throw new NotImplementedException();
        }
    }
}
