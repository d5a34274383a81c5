/*
 * Implements the generic IService operations for warehouse shipments: the incoming DTO or filter
 * is cast, mapped to DAL types, sent to the WarehouseShipment repository and saved. Shipments also
 * carry link collections to batches and items. The mapper renames these between the DTO's
 * shipment2batch/shipment2item and the entity's warehouse_shipment2batch/warehouse_shipment2item,
 * in both directions. Update replaces the links: it deletes every existing link row of the
 * shipment, maps the DTO's links onto the entity and saves, so the stored links come from the DTO
 * rather than being merged with the old ones.
 */
using AutoMapper;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Interfaces;
using Solrifen.BLL.Logic;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;
using Solrifen.DAL.Repositories;
using Solrifen.Extensions;
using Solrifen.Log;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solrifen.BLL.Services
{
	public class WarehouseShipmentService : IService, IDisposable
	{
		public IUnitOfWork Database { get; set; }

		private IMapper mapper;

		public WarehouseShipmentService(IUnitOfWork uow)
		{
			Database = uow;
			var config = new MapperConfiguration(cfg =>
			{
				// Pallet, sn, wrapper and case are not filled when a DTO is mapped to an entity.
				// ReverseMap builds the entity-to-DTO direction, in which the link collections are
				// renamed back. PreserveReferences on both directions lets a shipment and its
				// batch links, which point back to it, be mapped without endless recursion.
				cfg.CreateMap<WarehouseShipmentDTO, warehouse_shipment>()
					.Ignore(dest => dest.pallet)
					.Ignore(dest => dest.sn)
					.Ignore(dest => dest.wrapper)
					.Ignore(dest => dest.@case)
					.ForMember(d => d.warehouse_shipment2batch, opt => opt.MapFrom(src => src.shipment2batch))
					.ForMember(d => d.warehouse_shipment2item, opt => opt.MapFrom(src => src.shipment2item))
					.PreserveReferences()
					.ReverseMap()
					.ForMember(d => d.shipment2batch, opt => opt.MapFrom(src => src.warehouse_shipment2batch))
					.ForMember(d => d.shipment2item, opt => opt.MapFrom(src => src.warehouse_shipment2item))
					.PreserveReferences();

				cfg.CreateMap<WarehouseShipmentFilterDTO, WarehouseShipmentFilter>();

				// Each batch link carries a back-reference to its shipment, mapped between
				// shipment and warehouse_shipment; this cycle is why reference tracking is
				// enabled.
				cfg.CreateMap<WarehouseShipment2batchDTO, warehouse_shipment2batch>()
					.ForMember(d => d.warehouse_shipment, opt => opt.MapFrom(src => src.shipment))
					.PreserveReferences()
					.ReverseMap()
					.ForMember(d => d.shipment, opt => opt.MapFrom(src => src.warehouse_shipment))
					.PreserveReferences();

				// Item links don't map their shipment navigation from the DTO, so only the batch
				// link carries the back-reference in that direction.
				cfg.CreateMap<WarehouseShipment2itemDTO, warehouse_shipment2item>()
					.Ignore(x => x.warehouse_shipment)
					.PreserveReferences()
					.ReverseMap()
					.PreserveReferences();
				AutoMappingHelper.BatchCreateMap(cfg);
				AutoMappingHelper.WarehouseCreateMap(cfg);
			});
			config.AssertConfigurationIsValid();
			mapper = config.CreateMapper();
		}

		public long Count(IFilterDTO filter = null)
		{
			if (filter == null)
				return Database.WarehouseShipment.Count(null);

			return Database.WarehouseShipment.Count(mapper.Map<WarehouseShipmentFilterDTO, WarehouseShipmentFilter>(filter as WarehouseShipmentFilterDTO));
		}

		public int? Create(AbstractDTO aDto)
		{
			var dto = aDto as WarehouseShipmentDTO;
			var newDo = mapper.Map<WarehouseShipmentDTO, warehouse_shipment>(dto);
			Database.WarehouseShipment.Create(newDo);
			Database.Save();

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
				Database.WarehouseShipment.Delete(id.Value);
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
			var filterDAL = mapper.Map<WarehouseShipmentFilterDTO, WarehouseShipmentFilter>(filter as WarehouseShipmentFilterDTO);
			var result = Database.WarehouseShipment.Find(filterDAL).ToList();
			return mapper.Map<IEnumerable<warehouse_shipment>, List<WarehouseShipmentDTO>>(result);
		}

		public IEnumerable<AbstractDTO> Find(IFilterDTO filter, out long count, int? skip = null, int? pageSize = null)
		{
			var filterDAL = mapper.Map<WarehouseShipmentFilterDTO, WarehouseShipmentFilter>(filter as WarehouseShipmentFilterDTO);
			// The paged query is materialised before mapping, and count comes from the repository
			// through the out parameter.
			var result = Database.WarehouseShipment.Find(filterDAL, out count, skip, pageSize).ToList();
			return mapper.Map<List<WarehouseShipmentDTO>>(result);
		}

		public AbstractDTO Get(int? id)
		{
			AbstractDTO result = null;
			if (id != null)
			{
				var entityDO = Database.WarehouseShipment.Get(id.Value);
				if (entityDO != null)
				{
					result = mapper.Map<warehouse_shipment, WarehouseShipmentDTO>(entityDO);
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
			var data = Database.WarehouseShipment.GetAll().ToList();
			return mapper.Map<IEnumerable<warehouse_shipment>, List<WarehouseShipmentDTO>>(data);
		}

		public void Update(AbstractDTO aDto)
		{
			var dto = aDto as WarehouseShipmentDTO;
			var entity = Database.WarehouseShipment.Get(dto.id);
			if (entity != null)
			{
				// The ids are copied into lists first, so the deletes run over a fixed set rather
				// than over the entity's live collections, which the deletes may change. For
				// example, old links 5 and 6 are deleted, and a DTO carrying a single batch link
				// leaves that one link after the Map below.
				entity.warehouse_shipment2batch.Select(x => x.id).ToList().ForEach(x => Database.WarehouseShipment2batch.Delete(x));
				entity.warehouse_shipment2item.Select(x => x.id).ToList().ForEach(x => Database.WarehouseShipment2item.Delete(x));
				mapper.Map(dto, entity);
				Database.WarehouseShipment.Update(entity);
				// A single Save follows both the link deletions and the shipment update.
				Database.Save();
			}
			else
				Util.log.Warn("Запись с id = {0} не найдена", dto.id);
		}
	}
}
