/*
 * Implements the generic IService operations for warehouse repack records. Callers pass the base
 * AbstractDTO and IFilterDTO types, which are cast to the repack-specific DTO and filter, mapped
 * by AutoMapper to DAL types and run through the unit of work's WarehouseRepack repository.
 * Create, Delete and Update call Database.Save right after the repository call, and reads map the
 * results back to WarehouseRepackDTO lists. A null id or an absent record is logged as a warning
 * and yields null or no change instead of an exception. Disposing the service also disposes the
 * unit of work.
 */
using AutoMapper;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Interfaces;
using Solrifen.BLL.Logic;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;
using Solrifen.DAL.Repositories;
using Solrifen.Log;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solrifen.BLL.Services
{
	public class WarehouseRepackService : IService, IDisposable
	{
		public IUnitOfWork Database { get; set; }

		private IMapper mapper;

		public WarehouseRepackService(IUnitOfWork uow)
		{
			Database = uow;
			var config = new MapperConfiguration(cfg =>
			{
				cfg.CreateMap<WarehouseRepackFilterDTO, WarehouseRepackFilter>();
				// The shared helper registers the warehouse, repack and batch maps, which must be
				// in the configuration before AssertConfigurationIsValid checks it.
				AutoMappingHelper.WarehouseCreateMap(cfg);
				AutoMappingHelper.RepackCreateMap(cfg);
				AutoMappingHelper.BatchCreateMap(cfg);
			});
			config.AssertConfigurationIsValid();
			mapper = config.CreateMapper();
		}

		public long Count(IFilterDTO filter = null)
		{
			// A null filter is passed to the repository as null rather than being mapped.
			if (filter == null)
				return Database.WarehouseRepack.Count(null);

			return Database.WarehouseRepack.Count(mapper.Map<WarehouseRepackFilterDTO, WarehouseRepackFilter>(filter as WarehouseRepackFilterDTO));
		}

		public int? Create(AbstractDTO aDto)
		{
			var dto = aDto as WarehouseRepackDTO;
			var newDo = mapper.Map<WarehouseRepackDTO, warehouse_repack>(dto);
			Database.WarehouseRepack.Create(newDo);
			Database.Save();

			// The id is read after Save, so it holds the key that was set when the record was
			// stored.
			return newDo.id;
		}

		public void Delete(IFilterDTO filter)
		{
			throw new NotImplementedException();
		}

		public void Delete(int? id)
		{
			if (id != null)
			{
				Database.WarehouseRepack.Delete(id.Value);
				Database.Save();
			}
			else
				Util.log.Warn("id is NULL");
		}

		public void Dispose()
		{
			Database.Dispose();
		}

		public IEnumerable<AbstractDTO> Find(IFilterDTO filter)
		{
			var filterDAL = mapper.Map<WarehouseRepackFilterDTO, WarehouseRepackFilter>(filter as WarehouseRepackFilterDTO);
			var result = Database.WarehouseRepack.Find(filterDAL).ToList();
			return mapper.Map<IEnumerable<warehouse_repack>, List<WarehouseRepackDTO>>(result);
		}

		public IEnumerable<AbstractDTO> Find(IFilterDTO filter, out long count, int? skip = null, int? pageSize = null)
		{
			var filterDAL = mapper.Map<WarehouseRepackFilterDTO, WarehouseRepackFilter>(filter as WarehouseRepackFilterDTO);
			// The repository fills count through the out parameter, and skip and pageSize are
			// passed on unchanged.
			var result = Database.WarehouseRepack.Find(filterDAL, out count, skip, pageSize);
			result.Count();

			return mapper.Map<IEnumerable<warehouse_repack>, List<WarehouseRepackDTO>>(result.ToList());
		}

		public AbstractDTO Get(int? id)
		{
			AbstractDTO result = null;
			if (id != null)
			{
				var entityDO = Database.WarehouseRepack.Get(id.Value);
				if (entityDO != null)
				{
					result = mapper.Map<warehouse_repack, WarehouseRepackDTO>(entityDO);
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
			var data = Database.WarehouseRepack.GetAll().ToList();
			return mapper.Map<IEnumerable<warehouse_repack>, List<WarehouseRepackDTO>>(data);
		}

		public void Update(AbstractDTO aDto)
		{
			var dto = aDto as WarehouseRepackDTO;
			var entity = Database.WarehouseRepack.Get(dto.id);
			if (entity != null)
			{
				// The DTO is mapped onto the loaded entity, which changes it in place instead of
				// creating a new instance; Update and Save then persist that same object.
				mapper.Map(dto, entity);
				Database.WarehouseRepack.Update(entity);
				Database.Save();
			}
			else
				Util.log.Warn("Запись с id = {0} не найдена", dto.id);
		}
	}
}
