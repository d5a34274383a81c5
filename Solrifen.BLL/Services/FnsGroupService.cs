/*
 * Exposes create, read, update, delete, counting and filtered search for fns_group records through
 * the IService contract, converting between FnsGroupDTO and the fns_group entity with a mapper
 * built once per instance. Each method reads or writes through the injected unit of work's
 * FnsGroup repository, and each write is followed by Database.Save in the same call. Filters
 * arrive as IFilterDTO, are cast to FnsGroupFilterDTO and mapped to FnsGroupFilter before reaching
 * the repository. Update also deletes the group's right and user link rows through the
 * FnsGroup2right and FnsGroup2user repositories before applying the DTO.
 */
using AutoMapper;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Interfaces;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Repositories;
using Solrifen.DAL.Interfaces;
using Solrifen.Log;
using System;
using System.Collections.Generic;
using System.Data;
using Solrifen.Extensions;
using System.Linq;
using System.Linq.Expressions;
using NLog;

namespace Solrifen.BLL.Services
{
    public class FnsGroupService : IService
    {
        /// <summary>
        /// Built in the constructor from a configuration local to this instance, so these maps are
        /// separate from those of other services.
        /// </summary>
        private IMapper mapper;
        public IUnitOfWork Database { get; set; }

        /// <summary>
        /// Database is assigned before the mapper is built, and the configuration is validated
        /// before the mapper is created.
        /// </summary>
        public FnsGroupService(IUnitOfWork uow)
        {
            Database = uow;
            var config = new MapperConfiguration(cfg =>
            {
                // The DTO's group2right and group2user collections fill the entity's
                // fns_group2right and fns_group2user, while user is ignored when writing. In
                // reverse, owner_name is composed from the linked user: last name A, first name B
                // and login c give "A B(c)". PreserveReferences makes AutoMapper reuse objects it
                // has already mapped, so references between groups and their link rows don't
                // recurse endlessly.
                cfg.CreateMap<FnsGroupDTO, fns_group>().ForMember(d => d.fns_group2right,
                                                                    opt => opt.MapFrom(src => src.group2right))
                                                        .ForMember(d => d.fns_group2user,
                                                                    opt => opt.MapFrom(src => src.group2user))
                                                        .Ignore(x => x.user)
                                                        .PreserveReferences()
                                                        .ReverseMap()
                                                        .ForMember(d => d.owner_name,
                                                                    opt => opt.MapFrom(src => src.user.last_name + " " + src.user.first_name + "(" + src.user.login + ")"))
                                                        .ForMember(d => d.group2right,
                                                                    opt => opt.MapFrom(src => src.fns_group2right))
                                                        .ForMember(d => d.group2user,
                                                                    opt => opt.MapFrom(src => src.fns_group2user))
                                                        .PreserveReferences();

                cfg.CreateMap<FnsGroup2RightDTO, fns_group2right>().PreserveReferences()
                                                                    .ReverseMap()
                                                                    .PreserveReferences();
                // Both navigations are ignored in the DTO-to-entity direction, so mapping a link
                // DTO sets neither fns_user nor fns_group.
                cfg.CreateMap<FnsGroup2UserDTO, fns_group2user>().Ignore(x => x.fns_user)
                                                                    .Ignore(x => x.fns_group)
                                                                        .PreserveReferences()
                                                                        .ReverseMap()
                                                                        .PreserveReferences();
                cfg.CreateMap<FnsGroupFilterDTO, FnsGroupFilter>();
            });

            // Throws at construction if any destination member has no mapping, instead of failing
            // later in a call.
            config.AssertConfigurationIsValid();
            mapper = config.CreateMapper();
        }

        /// <summary>
        /// With no filter every group is counted; otherwise the filter is cast and mapped first.
        /// </summary>
        public long Count(IFilterDTO filter = null)
        {
            return filter == null ?
                            Database.FnsGroup.Count() :
                            Database.FnsGroup.Count(mapper.Map<FnsGroupFilterDTO, FnsGroupFilter>(filter as FnsGroupFilterDTO));
        }

        /// <summary>
        /// The id is read from the entity after Save and returned to the caller.
        /// </summary>
        public int? Create(AbstractDTO aDto)
        {
            var fnsGroupDto = aDto as FnsGroupDTO;
            var fnsGroup = mapper.Map<FnsGroupDTO, fns_group>(fnsGroupDto);
            Database.FnsGroup.Create(fnsGroup);
            Database.Save();

            return fnsGroup.id;
        }

        /// <summary>
        /// A null id only logs a warning; nothing is deleted and Save is not called.
        /// </summary>
        public void Delete(int? id)
        {
            if (id.HasValue)
            {
                Database.FnsGroup.Delete(id.Value);
                Database.Save();
            }
            else
            {
                Util.log.Warn("id is NULL");
            }
        }

        /// <summary>
        /// Deletes whatever rows the mapped filter selects in the repository, then saves.
        /// </summary>
        public void Delete(IFilterDTO filter)
        {
            Database.FnsGroup.Delete(mapper.Map<FnsGroupFilterDTO, FnsGroupFilter>(filter as FnsGroupFilterDTO));
            Database.Save();
        }

        /// <summary>
        /// Disposing the service also disposes Database, so the service owns the unit of work
        /// passed to its constructor.
        /// </summary>
        public void Dispose()
        {
            Database.Dispose();
        }

        public IEnumerable<AbstractDTO> Find(IFilterDTO filter)
        {
            var mappedFilter = mapper.Map<FnsGroupFilterDTO, FnsGroupFilter>(filter as FnsGroupFilterDTO);
            var rows = Database.FnsGroup.Find(mappedFilter);
            return mapper.Map<IEnumerable<fns_group>, List<FnsGroupDTO>>(rows.ToList());
        }

        /// <summary>
        /// Same mapping as the single-argument Find, but skip and pageSize go to the repository,
        /// which also reports a total through count.
        /// </summary>
        public IEnumerable<AbstractDTO> Find(IFilterDTO filter, out long count, int? skip = null, int? pageSize = null)
        {
            var mappedFilter = mapper.Map<FnsGroupFilterDTO, FnsGroupFilter>(filter as FnsGroupFilterDTO);
            var rows = Database.FnsGroup.Find(mappedFilter, out count, skip, pageSize);
            return mapper.Map<List<FnsGroupDTO>>(rows.ToList());
        }

        /// <summary>
        /// Returns null, after logging a warning, when id is null or no row has that id.
        /// </summary>
        public AbstractDTO Get(int? id)
        {
            AbstractDTO rowDto = null;

            if (id.HasValue)
            {
                var fnsGroup = Database.FnsGroup.Get(id.Value);
                if (fnsGroup != null)
                {
                    rowDto = mapper.Map<fns_group, FnsGroupDTO>(fnsGroup);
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

            return rowDto;
        }

        public IEnumerable<AbstractDTO> GetAll()
        {
            var results = Database.FnsGroup.GetAll().ToList();
            return mapper.Map<IEnumerable<fns_group>, List<FnsGroupDTO>>(results);
        }

        /// <summary>
        /// Loads the row by the DTO's id and overwrites it in place; a missing row only logs.
        /// </summary>
        public void Update(AbstractDTO aDto)
        {
            var dto = aDto as FnsGroupDTO;
            var fnsGroup = Database.FnsGroup.Get(dto.id);

            if (fnsGroup != null)
            {
                // Existing link rows are deleted by id before mapping, so the links present after
                // Save come from the DTO's collections. ToList materializes the ids before any
                // delete runs.
                fnsGroup.fns_group2right.Select(x => x.id).ToList().ForEach(x => Database.FnsGroup2right.Delete(x));
                fnsGroup.fns_group2user.Select(x => x.id).ToList().ForEach(x => Database.FnsGroup2user.Delete(x));

                // Maps onto the loaded instance rather than creating a new entity, so that
                // instance is what Update receives.
                mapper.Map(dto, fnsGroup);
                Database.FnsGroup.Update(fnsGroup);
                Database.Save();
            }
            else
            {
                Util.log.Warn("Запись с id = {0} не найдена", dto.id);
            }
        }
    }
}
