/*
 * Provides the same IService operations for fns_user records: counting, create, delete by id or
 * filter, filtered and paged search, get and update, each going through the unit of work's FnsUser
 * repository with Save after every write. A per-instance mapper converts between FnsUserDTO and
 * fns_user, and between FnsUserFilterDTO and FnsUserFilter before filters reach the repository.
 * More maps come from AutoMappingHelper.UserCreateMap and a map for group-to-user link rows.
 * Unlike the group service, Update maps onto the loaded user without deleting any link rows.
 */
using AutoMapper;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Interfaces;
using Solrifen.BLL.Logic;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Repositories;
using Solrifen.DAL.Interfaces;
using Solrifen.Log;
using System;
using System.Collections.Generic;
using Solrifen.Extensions;
using System.Linq;

namespace Solrifen.BLL.Services
{
    public class FnsUserService : IService
    {
        private IMapper mapper;
        public IUnitOfWork Database { get; set; }

        public FnsUserService(IUnitOfWork uow)
        {
            Database = uow;
            var config = new MapperConfiguration(cfg =>
            {
                // fns_group2user and user are ignored when writing a user, so neither is set from
                // the DTO. In reverse, owner_name is built from the linked user as last name, a
                // space, first name, then login in parentheses.
                cfg.CreateMap<FnsUserDTO, fns_user>().Ignore(x => x.fns_group2user)
                                                     .Ignore(x => x.user)
                                                     .PreserveReferences()
                                                     .ReverseMap()
                                                     .ForMember(d => d.owner_name, opt => opt.MapFrom(src => src.user.last_name + " " + src.user.first_name + "(" + src.user.login + ")"))
                                                     .PreserveReferences();

                // Adds further maps from a shared helper into this same configuration, so they are
                // covered by the validation below.
                AutoMappingHelper.UserCreateMap(cfg);

                cfg.CreateMap<FnsUserFilterDTO, FnsUserFilter>();

                // Both navigations of the link row are ignored in the DTO-to-entity direction.
                cfg.CreateMap<FnsGroup2UserDTO, fns_group2user>().Ignore(x => x.fns_group)
                                                                    .Ignore(x => x.fns_user)
                                                                 .PreserveReferences()
                                                                 .ReverseMap()
                                                                 .PreserveReferences();
            });

            // Throws during construction if any destination member is left unmapped.
            config.AssertConfigurationIsValid();
            mapper = config.CreateMapper();
        }

        /// <summary>
        /// A null filter counts all users; otherwise the filter is cast and mapped first.
        /// </summary>
        public long Count(IFilterDTO filter = null)
        {
            return filter == null ?
                            Database.FnsUser.Count() :
                            Database.FnsUser.Count(mapper.Map<FnsUserFilterDTO, FnsUserFilter>(filter as FnsUserFilterDTO));
        }

        /// <summary>
        /// The id is read from the entity after Save and returned to the caller.
        /// </summary>
        public int? Create(AbstractDTO aDto)
        {
            var fnsUserDto = aDto as FnsUserDTO;
            var fnsUser = mapper.Map<FnsUserDTO, fns_user>(fnsUserDto);
            Database.FnsUser.Create(fnsUser);
            Database.Save();

            return fnsUser.id;
        }

        /// <summary>
        /// A null id only logs a warning; no delete or Save happens.
        /// </summary>
        public void Delete(int? id)
        {
            if (id.HasValue)
            {
                Database.FnsUser.Delete(id.Value);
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
            Database.FnsUser.Delete(mapper.Map<FnsUserFilterDTO, FnsUserFilter>(filter as FnsUserFilterDTO));
            Database.Save();
        }

        /// <summary>
        /// Disposing the service also disposes Database, the unit of work passed to the
        /// constructor.
        /// </summary>
        public void Dispose()
        {
            Database.Dispose();
        }

        public IEnumerable<AbstractDTO> Find(IFilterDTO filter)
        {
            var mappedFilter = mapper.Map<FnsUserFilterDTO, FnsUserFilter>(filter as FnsUserFilterDTO);
            var rows = Database.FnsUser.Find(mappedFilter);
            return mapper.Map<IEnumerable<fns_user>, List<FnsUserDTO>>(rows.ToList());
        }

        /// <summary>
        /// Like the single-argument Find, but skip and pageSize go to the repository, which also
        /// reports a total through count.
        /// </summary>
        public IEnumerable<AbstractDTO> Find(IFilterDTO filter, out long count, int? skip = null, int? pageSize = null)
        {
            var mappedFilter = mapper.Map<FnsUserFilterDTO, FnsUserFilter>(filter as FnsUserFilterDTO);
            var rows = Database.FnsUser.Find(mappedFilter, out count, skip, pageSize);
            return mapper.Map<List<FnsUserDTO>>(rows.ToList());
        }

        /// <summary>
        /// Returns null, after logging a warning, when id is null or no user has that id.
        /// </summary>
        public AbstractDTO Get(int? id)
        {
            AbstractDTO rowDto = null;

            if (id.HasValue)
            {
                var fnsUser = Database.FnsUser.Get(id.Value);
                if (fnsUser != null)
                {
                    rowDto = mapper.Map<fns_user, FnsUserDTO>(fnsUser);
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
            var results = Database.FnsUser.GetAll().ToList();
            return mapper.Map<IEnumerable<fns_user>, List<FnsUserDTO>>(results);
        }

        /// <summary>
        /// Maps the DTO onto the loaded user in place and saves; a missing row only logs. Because
        /// the map ignores fns_group2user, the user's existing group links are left as they are.
        /// </summary>
        public void Update(AbstractDTO aDto)
        {
            var dto = aDto as FnsUserDTO;
            var fnsUser = Database.FnsUser.Get(dto.id);

            if (fnsUser != null)
            {
                Database.FnsUser.Update(mapper.Map(dto, fnsUser));
                Database.Save();
            }
            else
            {
                Util.log.Warn("Запись с id = {0} не найдена", dto.id);
            }
        }
    }
}
