/*
 * Reads role records from the unit of work's Roles repository and returns them as RoleDTO objects,
 * using an AutoMapper instance that each service builds for itself. A lookup by name returns null
 * when nothing matches, while a lookup by id throws ValidationException. Dispose disposes the
 * injected unit of work, so the unit of work can't be used once the service is disposed.
 */
using AutoMapper;
using Solrifen.BLL.DTO;
using Solrifen.BLL.Interfaces;
using Solrifen.BLL.Logic;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;
using Solrifen.DAL.Repositories;
using Solrifen.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solrifen.BLL.Services
{
    public class RoleService : IRoleService, IDisposable
    {
        IMapper mapper;
        private IUnitOfWork Database { get; set; }

        public RoleService(IUnitOfWork uow)
        {
            Database = uow;
            var config = new MapperConfiguration(cfg =>
            {
                // When a DTO is mapped onto a role entity, the user navigation is left untouched.
                cfg.CreateMap<RoleDTO, role>().Ignore(d => d.user);
                cfg.CreateMap<role, RoleDTO>();
                cfg.CreateMap<RoleFilterDTO, RoleFilter>();
            });
            // This throws at construction if any destination member has no mapping, so a mismatch
            // shows up as soon as the service is created rather than on first use.
            config.AssertConfigurationIsValid();
            mapper = config.CreateMapper();
        }

        public void Dispose()
        {
            Database.Dispose();
        }

        public RoleDTO GetByName(string name)
        {
            RoleDTO result = null;

            var roleDO = Database.Roles.Find(new RoleFilter()
            {
                RoleName = name
            });
            // Only the first match is mapped. For example, if two roles share the name, the one
            // the repository yields first is returned; no match leaves the result null.
            if (roleDO != null && roleDO.Count() > 0)
            {
                result = mapper.Map<role, RoleDTO>(roleDO.First());
            }

            return result;
        }

        public RoleDTO GetRole(int? id)
        {
            // A missing id and an absent record both throw ValidationException tagged "Get",
            // unlike GetByName, which returns null.
            if (!id.HasValue)
                throw new ValidationException("Не установлено id записи", "Get");

            var role = Database.Roles.Get(id.Value);

            if (role == null)
                throw new ValidationException("Запись с id = " + id + " не найдена", "Get");

            return mapper.Map<Solrifen.DAL.Entities.role, RoleDTO>(role);
        }


        public IEnumerable<RoleDTO> GetRoles()
        {
            Database.Roles.GetAll();

            return mapper.Map<IEnumerable<role>, List<RoleDTO>>(Database.Roles.GetAll());
        }
    }
}
