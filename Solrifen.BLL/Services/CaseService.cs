/*
 * Converts between case DTOs and case entities and passes each create, read, update, delete and
 * count request to the Cases repository of a unit of work. The constructor builds one AutoMapper
 * configuration that every method uses. Entity-to-DTO maps flatten batch, production and user
 * details into the DTO, while DTO-to-entity maps leave related-object members out. Each write
 * calls Database.Save afterwards, except the filter-based Update. Dispose passes through to the
 * unit of work the caller supplied.
 */
using AutoMapper;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Interfaces;
using Solrifen.DAL.Entities.UpdateObjects;
using Solrifen.BLL.Services;
using Solrifen.DAL.Interfaces;
using System;
using Solrifen.Log;
using Solrifen.DAL.Repositories;
using System.Collections.Generic;
using System.Linq;
using Solrifen.Extensions;
using System.Linq.Expressions;

namespace Solrifen.BLL.Services
{
    public class CaseService : ISeriesService, IDisposable
    {
        /// <summary>
        /// Built once in the constructor and shared by every mapping call below.
        /// </summary>
        private IMapper mapper;

        private IUnitOfWork Database { get; set; }

        public CaseService(IUnitOfWork uow)
        {
            Database = uow;

            MapperConfiguration config = new MapperConfiguration(cfg =>
            {

                cfg.CreateMap<DAL.Entities.@case, CaseDTO>()
                .ForMember(d => d.batch_serial, opt => opt
                    .MapFrom(src => src.batch.batch_serial))
                .ForMember(d => d.product_name, opt => opt
                    .MapFrom(src => src.batch.production.product_name))
                .ForMember(d => d.product_gtin, opt => opt
                    .MapFrom(src => src.batch.production.product_gtin))
                .ForMember(d => d.user_name, opt => opt
                    .MapFrom(src => src.batch.production.user.first_name + " " + src.batch.production.user.last_name + " (" + src.batch.production.user.login + ")"))
                ;

                // Related-object members are left out of this map, so mapping a DTO onto a loaded
                // entity in Update keeps the entity's existing relations.
                cfg.CreateMap<CaseDTO, DAL.Entities.@case>()
                 .Ignore(dest => dest.batch)
                 .Ignore(dest => dest.warehouse_shipment)
                 .Ignore(@record => @record.warehouse_move_destruction)
                 .Ignore(@record => @record.warehouse_destruction)
                 .Ignore(@record => @record.warehouse_return)
                 .Ignore(dest => dest.production);

                cfg.CreateMap<CaseFilterDTO, CaseFilter>();
                cfg.CreateMap<CaseDTO, CaseUpdateObject>();

            });
            // Throws if any destination member is neither mapped nor ignored, so adding a property
            // to case or CaseDTO without a map entry makes construction fail.
            config.AssertConfigurationIsValid();
            mapper = config.CreateMapper();
        }
        /// <summary>
        /// Returns the new id, or null when a case with the same serial already exists; a null or
        /// non-CaseDTO argument fails at dto.serial.
        /// </summary>
        public int? Create(AbstractDTO aDto)
        {
            int? caseId = null;
            var dto = aDto as CaseDTO;
            var cases = Database.Cases.Find(new CaseFilter { serial = dto.serial });
            if (cases == null || cases.Count() == 0)
            {
                var item = mapper.Map<CaseDTO, DAL.Entities.@case>(dto);

                Database.Cases.Create(item);
                Database.Save();
                // The id is read only after Save, so any value set while saving is the one
                // returned.
                caseId = item.id;
            }
            else
            {
                Util.log.Warn("Case with serial {0} already exists", dto.serial);
            }

            return caseId;
        }

        /// <summary>
        /// The interface version discards the returned id.
        /// </summary>
        void ISeriesService.Create(AbstractDTO dto) => Create(dto);

        public IEnumerable<AbstractDTO> GetByBatch(int batch_id) => Find(new CaseFilterDTO { batch_id = batch_id });

        public IEnumerable<AbstractDTO> GetByStatus(byte status) => Find(new CaseFilterDTO { status = status });

        public void Delete(int? id)
        {
            if (id.HasValue)
            {
                // The fallback to 0 is never taken, since HasValue was checked.
                Database.Cases.Delete(id??0);
                Database.Save();
            }
            else
                Util.log.Warn("Record id is not specified");
        }

        public void Dispose()
        {
           Database.Dispose();
        }

        /// <summary>
        /// count is whatever total the repository reports, while the returned list holds only the
        /// rows after skip and pageSize are applied.
        /// </summary>
        public IEnumerable<AbstractDTO> Find(IFilterDTO filter, out long count, int? skip = null, int? pageSize = null)
        {
            var caseFilter = mapper.Map<CaseFilterDTO, DAL.Repositories.CaseFilter>(filter as CaseFilterDTO);
            var data = Database.Cases.Find(caseFilter, out count, skip, pageSize);
            var cnt = data.Count();
            return mapper.Map<IEnumerable<DAL.Entities.@case>, List<CaseDTO>>(data.ToList());
        }

        public IEnumerable<AbstractDTO> Find(IFilterDTO filter)
        {
            var caseFilter = mapper.Map<CaseFilterDTO, DAL.Repositories.CaseFilter>(filter as CaseFilterDTO);
            var data = Database.Cases.Find(caseFilter);
            return mapper.Map<IEnumerable<DAL.Entities.@case>, List<CaseDTO>>(data.ToList());
        }

        public AbstractDTO Get(int? id)
        {
            AbstractDTO result = null;
            if (id.HasValue)
            {
                var item = Database.Cases.Get(id.Value);
                if (item != null)
                    result = mapper.Map<DAL.Entities.@case, CaseDTO>(item);
                else
                    Util.log.Warn("Record with id {0} not found", id.Value);
            }
            else
                Util.log.Warn("Record id is not specified");

            return result;
        }

        public IEnumerable<AbstractDTO> GetAll()
        {
            var data=Database.Cases.GetAll();
            return mapper.Map<IEnumerable<DAL.Entities.@case>, List<CaseDTO>>(data.ToList());
        }

        /// <summary>
        /// A null filter is passed on as a null CaseFilter, leaving the repository to decide what
        /// it counts.
        /// </summary>
        public long Count(IFilterDTO filter = null)
        {
            var caseFilter = filter == null ? null : mapper.Map<CaseFilterDTO, DAL.Repositories.CaseFilter>(filter as CaseFilterDTO);
            return Database.Cases.Count(caseFilter);
        }

        public void Update(AbstractDTO aDto)
        {
            var dto = aDto as CaseDTO;

            var item = Database.Cases.Get(dto.id);

            if (item != null)
            {
                // Copies DTO values onto the tracked instance rather than creating a new entity,
                // so unmapped members keep their loaded values.
                item = mapper.Map<CaseDTO, DAL.Entities.@case>(dto, item);
                Database.Cases.Update(item);
                Database.Save();
            }
            else
                Util.log.Warn("Record with id {0} not found", dto.id);
        }

        public void CreateSeries(IEnumerable<AbstractDTO> lst)
        {
            // Each item is cast to CaseDTO; unlike Create, no serial uniqueness check is made
            // here.
            Database.Cases.AddRange(mapper.Map<IEnumerable<CaseDTO>, List<DAL.Entities.@case>>(lst?.Cast<CaseDTO>()));
            // One Save commits the whole range together.
            Database.Save();
        }

        /// <summary>
        /// Behaves like the public Get but declares a CaseDTO local; callers see the same result.
        /// </summary>
        AbstractDTO ISeriesService.Get(int? id)
        {
            CaseDTO result = null;
            if (id.HasValue)
            {
                var item = Database.Cases.Get(id.Value);
                if (item != null)
                    result = mapper.Map<DAL.Entities.@case, CaseDTO>(item);
                else
                    Util.log.Warn("Record with id {0} not found", id.Value);
            }
            else
                Util.log.Warn("Record id is not specified");

            return result;
        }

        public void Update(IFilterDTO filterDto, AbstractDTO dto)
        {
            var caseFilter = filterDto as CaseFilterDTO;
            var caseItem = dto as CaseDTO;
            // Builds a CaseUpdateObject from the DTO and hands both filter and values to the
            // repository; no Save is made here.
            Database.Cases.Update(mapper.Map<CaseFilterDTO, DAL.Repositories.CaseFilter>(caseFilter), mapper.Map<CaseDTO, CaseUpdateObject>(caseItem));
        }

        public void Update(IEnumerable<AbstractDTO> lst)
        {
            // Each element is cast to CaseDTO by the loop, so any other type throws
            // InvalidCastException.
            foreach (CaseDTO aDto in lst)
            {
                var item = Database.Cases.Get(aDto.id);

                // Ids with no matching record are skipped without logging, unlike the single-item
                // Update.
                if (item != null)
                {
                    item = mapper.Map<CaseDTO, DAL.Entities.@case>(aDto, item);
                    Database.Cases.Update(item);
                }
            }
            // A single Save after the loop commits all updated items together.
            Database.Save();
        }

        public void Delete(IFilterDTO filterDto)
        {
            // The filter is mapped to a CaseFilter and the deletion is committed straight away.
            Database.Cases.Delete(mapper.Map<CaseFilterDTO, DAL.Repositories.CaseFilter>(filterDto as CaseFilterDTO));
            Database.Save();
        }
    }
}
