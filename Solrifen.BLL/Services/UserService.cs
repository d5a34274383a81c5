/*
 * Business-layer operations on users. Each method turns DTOs into entities or filters through a
 * mapper built in the constructor, works through the repositories of the injected unit of work,
 * and maps results back to UserDTO. Writes call Database.Save after the repository change, so
 * nothing is persisted until that call. Passwords are hashed with System.Web.Helpers.Crypto and
 * kept in the user's membership record. CreateUser always attaches a new membership, and
 * UpdateUser creates one only when a password is given. Disposing the service disposes the unit of
 * work it was given.
 */
namespace Solrifen.BLL.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using AutoMapper;
    using Log;
    using DAL.Interfaces;
    using DAL.Entities;
    using DTO;
    using Interfaces;
    using Logic;
    using DAL.Repositories;

    public class UserService : IUserService
    {
        /// <summary>
        /// Built once per service instance from the configuration below and used by every method;
        /// it is never rebuilt.
        /// </summary>
        private IMapper mapper;

        /// <summary>
        /// Dispose passes through to this unit of work, so disposing the service also closes the
        /// unit of work for anything else holding it.
        /// </summary>
        private IUnitOfWork Database { get; set; }

        public UserService(IUnitOfWork uow)
        {
            Database = uow;

            MapperConfiguration config = new MapperConfiguration(cfg =>
            {
                AutoMappingHelper.UserCreateMap(cfg);

                // user filter
                cfg.CreateMap<UserFilterDTO, UserFilter>();
            });

            // Throws when any mapped destination member has no source or explicit rule, so a
            // mismatch between DTO and entity shows up when the service is built rather than on
            // first use.
            config.AssertConfigurationIsValid();
            mapper = config.CreateMapper();
        }

        public void UpdateUser(UserDTO userDto)
        {
            user entity = Database.Users.Get(userDto.user_id);

            if (entity == null)
            {
                throw new ValidationException("Пользователь с id = " + userDto.user_id + " не найден", "UpdateUser");
            }

            // Overwrites the loaded entity in place instead of creating a new one, so the
            // repository updates the same record.
            mapper.Map(userDto, entity);

            // do not update password if empty
            if (!string.IsNullOrEmpty(userDto.password))
            {
                // A user without an account gets one here, created the same way as in CreateUser.
                if (entity.membership == null)
                {
                    entity.membership = new membership()
                    {
                        create_date = DateTime.Now,
                    };
                }

                // The new hash replaces any previous one, including on a membership created just
                // above.
                entity.membership.password = Crypto.HashPassword(userDto.password);
            }

            Database.Users.Update(entity);
            Database.Save();
        }

        public void CreateUser(UserDTO userDto)
        {
            var filter = new UserFilter
            {
                login = userDto.login
            };

            IEnumerable<user> existingUser = Database.Users.Find(filter);

            // Login uniqueness is checked through the repository filter before mapping; for
            // example, a login already held by one user gives Count() of 1, and the method throws
            // without saving anything.
            if (existingUser != null && existingUser.Count() > 0)
            {
                throw new ValidationException("Пользователь с таким логином '" + userDto.login + "' уже существует", "CreateUser");
            }

            user user = mapper.Map<UserDTO, user>(userDto);

            // Every user made here gets a membership, so HasAccount returns true for them; the
            // plain password from the DTO is hashed before it is stored.
            user.membership = new membership()
            {
                password = Crypto.HashPassword(userDto.password),
                create_date = DateTime.Now,
            };

            // The role is loaded from the role repository by id, so the user refers to the stored
            // role record.
            user.role = Database.Roles.Get(userDto.role_id);

            Database.Users.Create(user);
            Database.Save();

        }


        /// <summary>
        /// Returns false both when no user has this id and when the user exists without a
        /// membership.
        /// </summary>
        public bool HasAccount(int id)
        {
            bool result = false;


            user entity = Database.Users.Get(id);

            if (entity != null)
            {
                result = entity.membership != null;
            }

            return result;
        }

        /// <summary>
        /// Returns true only when an active user with this login exists, has a membership with a
        /// non-null hash, and the password verifies against that hash; every other path returns
        /// false.
        /// </summary>
        public bool ValidateUser(string login, string password)
        {
            bool result = false;

            var filter = new UserFilter()
            {
                login = login,
                active = true
            };

            IEnumerable<user> userList = Database.Users.Find(filter);

            if (userList != null && userList.Count() > 0)
            {
                // If the filter matches several users, only the first one is checked.
                var user = userList.First();

                // check account 
                if (user.membership != null)
                {
                    var pwdHash = user.membership.password;

                    if (pwdHash != null)
                    {
                        return Crypto.VerifyHashedPassword(pwdHash, password);
                    }
                }

            }

            return result;
        }

        public IEnumerable<UserDTO> GetUsersByRole(int roleId)
        {
            var filter = new UserFilter
            {
                role_id = roleId
            };

            // ToList runs the repository query once, before mapping.
            IEnumerable<user> users = Database.Users.Find(filter).ToList();

            var mapResult = mapper.Map<IEnumerable<user>, List<UserDTO>>(users);

            return mapResult;
        }

        public IEnumerable<UserDTO> GetUsers()
        {
            IEnumerable<user> users = Database.Users.GetAll().ToList();

            return mapper.Map<IEnumerable<user>, List<UserDTO>>(users);
        }

        public UserDTO GetUser(int? id)
        {
            if (!id.HasValue)
            {
                throw new ValidationException("Не установлено id пользователя", "GetUser");
            }

            user user = Database.Users.Get(id.Value);

            if (user == null)
            {
                throw new ValidationException("Пользователь с id = " + id + " не найден", "GetUser");
            }

            return mapper.Map<user, UserDTO>(user);
        }

        /// <summary>
        /// Unlike GetUser, a login that is not found gives null instead of an exception; when there
        /// are several matches, the first is mapped.
        /// </summary>
        public UserDTO GetUserByLogin(string login)
        {
            UserDTO resultdto = null;
            var filter = new UserFilter()
            {
                login = login,
            };

            var user = Database.Users.Find(filter);

            if (user != null && user.Count() > 0)
            {
                resultdto =  mapper.Map<user, UserDTO>(user.First());
            }

            return resultdto;
        }

        public void DeleteUser(int? id)
        {
            if (!id.HasValue)
            {
                // A null id throws here, while the warehouse services only log a null id.
                throw new ValidationException("Не установлено id пользователя", "");
            }

            Database.Users.Delete(id.Value);
            Database.Save();
        }

        public void Dispose()
        {
            Database.Dispose();
        }

        /// <summary>
        /// Overload of GetUsers that passes the id to the repository as exclude_used_id in the
        /// filter.
        /// </summary>
        public IEnumerable<UserDTO> GetUsers(int id)
        {
            var filter = new UserFilter()
            {
                exclude_used_id = id
            };

            IEnumerable<user> users = Database.Users.Find(filter).ToList();

            return mapper.Map<IEnumerable<user>, List<UserDTO>>(users);
        }


        /// <summary>
        /// A filter that is not a UserFilterDTO becomes null through the as cast before mapping.
        /// The total comes back from the repository through count, and skip and pageSize are passed
        /// on unchanged.
        /// </summary>
        public IEnumerable<AbstractDTO> Find(Interfaces.IFilterDTO filter, out long count, int? skip = null, int? pageSize = null)
        {
            IFilter f = mapper.Map<UserFilterDTO, UserFilter>(filter as UserFilterDTO);

            var list = Database.Users.Find(f, out count, skip, pageSize);

            // evaluate count
            var cnt = list.Count();

            return mapper.Map<IEnumerable<user>, List<UserDTO>>(list.ToList());
        }

        public IEnumerable<AbstractDTO> Find(Interfaces.IFilterDTO filter)
        {
            IFilter f = mapper.Map<UserFilterDTO, UserFilter>(filter as UserFilterDTO);

            IEnumerable<user> list = Database.Users.Find(f);
            return mapper.Map<IEnumerable<user>, List<UserDTO>>(list.ToList());
        }

        /// <summary>
        /// A null filter is passed to the repository as null rather than mapped.
        /// </summary>
        public long Count(Interfaces.IFilterDTO filter)
        {
            if (filter == null)
            {
                return Database.Users.Count(null);
            }

            return Database.Users.Count(mapper.Map<UserFilterDTO, UserFilter>(filter as UserFilterDTO));
        }
    }
}
