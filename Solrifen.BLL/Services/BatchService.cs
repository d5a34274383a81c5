/*
 * Runs batch create, read, update, delete and count operations against the Batches repository of
 * one unit of work, mapping between BatchDTO and the batch entity with AutoMapper. The mapper is
 * configured per instance and checked when the service is constructed. Each write is followed by a
 * Save on the unit of work, and Dispose disposes that unit of work.
 */
using AutoMapper;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Interfaces;
using Solrifen.BLL.Logic;
using Solrifen.Log;
using Solrifen.DAL.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Repositories;

namespace Solrifen.BLL.Services
{
    public class BatchService : IService, IDisposable
    {
        private IUnitOfWork Database { get; }
        private readonly IMapper mapper;

        public BatchService(IUnitOfWork uow)
        {
            Database = uow;

            var configuration = new MapperConfiguration(cfg =>
                                                        {
	                                                        AutoMappingHelper.BatchCreateMap(cfg);
	                                                        cfg.CreateMap<BatchFilterDTO, BatchFilter>();
                                                        });
            // Throws during construction if any mapped destination member is left unmapped, so a
            // bad map fails early and not on first use.
            configuration.AssertConfigurationIsValid();
            mapper = configuration.CreateMapper();
        }

        public int? Create(AbstractDTO aDto)
        {
            int? result = null;

            var dto = aDto as BatchDTO;

            // Creation is refused when any stored batch already has the same serial; a null or
            // empty result counts as no match.
            var serialsInDb = Database.Batches.Find(new BatchFilter()
			            {
				            serial = dto.batch_serial
			            });

            if (serialsInDb == null || !serialsInDb.Any())
            {
	            var BatchModel = mapper.Map<BatchDTO, batch>(dto);
				Database.Batches.Create(BatchModel);
	            Database.Save();

	            // batch_id is read only after Save. When the serial is taken, null is returned and
	            // a warning is logged.
	            result = BatchModel.batch_id;
            }
            else
            {
				Util.log.Warn("Batch with serial {0} already exists", dto.batch_serial);
            }
            return result;
        }

        public void Delete(int? id)
        {
            // A null id is logged and ignored, with no save.
            if (id != null)
            {
                Database.Batches.Delete((int)id);
                Database.Save();
            }
            else Util.log.Warn("Record id is not specified");
        }

        public void Delete(IFilterDTO filter)
        {
            Database.Batches.Delete(mapper.Map<BatchFilterDTO, BatchFilter>(filter as BatchFilterDTO));
            Database.Save();
        }

        public void Dispose()
        {
            Database.Dispose();
        }

        public AbstractDTO Get(int? id)
        {
            AbstractDTO dto = null;
            if (id != null)
            {
                var item = Database.Batches.Get((int)id);
                // Returns null, after logging a warning, both for a null id and for an id with no
                // stored record.
                if (item != null)
                    dto = mapper.Map<batch, BatchDTO>(item);
                else Util.log.Warn("Record with id {0} not found", id);
            }
            else Util.log.Warn("Record id is not specified");
            return dto;
        }

        public IEnumerable<AbstractDTO> GetAll()
        {
            return mapper.Map<IEnumerable<batch>, List<BatchDTO>>(Database.Batches.GetAll().ToList());
        }

        public void Update(AbstractDTO aDto)
        {
            var dto = aDto as BatchDTO;
            var item = Database.Batches.Get(dto.batch_id);
            if (item != null)
            {
	            // Copies the DTO values onto the loaded entity, so the entity object read from the
	            // repository is what gets updated.
	            item = mapper.Map(dto, item);
                Database.Batches.Update(item);
                Database.Save();
            }
            else Util.log.Warn("Record with id {0} not found", dto.batch_id);
        }

        public long Count(IFilterDTO filter)
        {
	        // A null filter is passed to the repository unmapped, as Count(null).
	        if (filter == null)
            {
                return Database.Batches.Count(null);
            }

            return Database.Batches.Count(mapper.Map<BatchFilterDTO, BatchFilter>(filter as BatchFilterDTO));
        }

	    /// <summary>
	    /// Paged search reachable only through IService; count is set by the repository, and skip
	    /// and pageSize go through unchanged.
	    /// </summary>
	    IEnumerable<AbstractDTO> IService.Find(IFilterDTO filter, out long count, int? skip, int? pageSize)
        {
            var f = mapper.Map<BatchFilterDTO, BatchFilter>(filter as BatchFilterDTO);
            var productModels = Database.Batches.Find(f, out count, skip, pageSize);
            return mapper.Map<IEnumerable<batch>, List<BatchDTO>>(productModels.ToList());
        }

        public IEnumerable<AbstractDTO> Find(IFilterDTO filter)
        {
            var f = mapper.Map<BatchFilterDTO, BatchFilter>(filter as BatchFilterDTO);
            var productModels = Database.Batches.Find(f);
            return mapper.Map<IEnumerable<batch>, List<BatchDTO>>(productModels.ToList());
        }
    }
}
