/*
 * Serves event records as EventDTO objects through IService, converting between @event entities
 * and DTOs with an AutoMapper instance configured in the constructor and working through the
 * Events repository of the shared unit of work. Create, Update and Delete by id call
 * Database.Save() after the repository call. Create has no try/catch, so a failing save reaches
 * the caller. Disposing the service disposes the unit of work.
 */
using AutoMapper;using System;
using System.Collections.Generic;
using System.Linq;
using Solrifen.DAL.Interfaces;
using Solrifen.BLL.Interfaces;
using Solrifen.BLL.DTO;
using Solrifen.DAL.Repositories;
using Solrifen.Log;
using Solrifen.DAL.Entities;

namespace Solrifen.BLL.Services
{
    public class EventService : IService, IDisposable
    {
        /// <summary>
        /// With no access modifier this property is private, like the mapper field.
        /// </summary>
        IUnitOfWork Database { get; set; }
	private IMapper mapper;



	public EventService(IUnitOfWork uow)
	{
		this.Database = uow;

		var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<@event, EventDTO>().ReverseMap();
                    cfg.CreateMap<EventFilterDTO, EventFilter>();
                });
		// Throws at construction if either map leaves a destination member unmapped.
		config.AssertConfigurationIsValid();
		mapper = config.CreateMapper();
	}

	/// <summary>
	/// filter defaults to null, and null counts every event without mapping a filter.
	/// </summary>
	public long Count(IFilterDTO filter = null)
	{
		if(filter == null)
		{
			return Database.Events.Count();
		}

		var f = mapper.Map<EventFilter>(filter as EventFilterDTO);

		var result = Database.Events.Count(f);
		
		return result;
	}

	/// <summary>
	/// Returns entity.id as it stands after Save.
	/// </summary>
	public int? Create(AbstractDTO aDto)
	{
		var dto = aDto as EventDTO;
		var entity = mapper.Map<EventDTO, @event>(dto);
		Database.Events.Create(entity);
		Database.Save();

		return entity.id;
	}

	/// <summary>
	/// A null id only logs a warning; nothing is deleted or saved.
	/// </summary>
	public void Delete(int? id)
	{
		if(id.HasValue)
		{
			Database.Events.Delete(id.Value);
			Database.Save();
		}
		else
		{
			Util.log.Warn("Record id is not specified");
		}
	}

	/// <summary>
	/// Maps the filter and passes it to the repository's Delete overload for EventFilter, which
	/// decides what gets removed.
	/// </summary>
	public void Delete(IFilterDTO filter)
	{
		var f = mapper.Map<EventFilter>(filter as EventFilterDTO);

		Database.Events.Delete(f);
	}

	public void Dispose()
	{
		Database.Dispose();
	}

	/// <summary>
	/// Explicit interface implementation: the paged Find with an out count can be called only
	/// through an IService reference, not through an EventService variable.
	/// </summary>
	IEnumerable<AbstractDTO> IService.Find(IFilterDTO filter, out long count, int? skip, int? pageSize)
	{
		var f = mapper.Map<EventFilter>(filter as EventFilterDTO);
		var items = Database.Events.Find(f, out count, skip, pageSize);
		var total = items.Count();

		return mapper.Map<IEnumerable<@event>, List<EventDTO>>(items.ToList());
	}

	public IEnumerable<AbstractDTO> Find(IFilterDTO filter)
	{
		var f = mapper.Map<EventFilter>(filter as EventFilterDTO);
		var entities = Database.Events.Find(f);
		var result = mapper.Map<IEnumerable<@event>, List<EventDTO>>(entities.ToList());

		return result;
	}

	public AbstractDTO Get(int? id)
	{
			AbstractDTO result = null;

			if(id != null)
			{
				var item = Database.Events.Get(id.Value);
				if(item != null)
				{
					result = mapper.Map<@event, EventDTO>(item);
				}
				else
				{
					Util.log.Warn("Record with id {0} not found", id.Value);
				}
			}
			else
			{
					Util.log.Warn("Record id is not specified");
			}

			return result;
	}

	public IEnumerable<AbstractDTO> GetAll()
	{
		var items = Database.Events.GetAll().ToList();

		return mapper.Map<IEnumerable<@event>, List<EventDTO>>(items);
	}

	/// <summary>
	/// The DTO is copied onto the loaded entity, and Map returns that same destination object; if
	/// no event has item.id, a warning is logged and nothing is saved.
	/// </summary>
	public void Update(AbstractDTO aDto)
	{
		var item = aDto as EventDTO;

		var entity = Database.Events.Get(item.id);

		if(entity != null)
		{
			entity = mapper.Map(item, entity);
			Database.Events.Update(entity);
			Database.Save();
		}
		else
		{
			Util.log.Warn("Record with id {0} not found", item.id);
		}
	}
    }
}
