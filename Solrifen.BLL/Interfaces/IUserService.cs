/*
 * Contract for user management: create, update and delete, lookups by id, login or role,
 * credential validation, an account check, and filtered or paged searches.
 */
using System;
using System.Collections.Generic;
using Solrifen.BLL.DTO;

namespace Solrifen.BLL.Interfaces
{
    public interface IUserService:IDisposable
    {
        void CreateUser(UserDTO userDto);

        void UpdateUser(UserDTO userDto);

        UserDTO GetUser(int? id);

        UserDTO GetUserByLogin(string login);

        IEnumerable<UserDTO> GetUsersByRole(int roleId);

        bool ValidateUser(string login, string password);

        bool HasAccount(int id);

        void DeleteUser(int? id);

        IEnumerable<UserDTO> GetUsers();

        IEnumerable<UserDTO> GetUsers(int id);

        /// <summary>
        /// Also required by IDisposable; one public method satisfies both declarations.
        /// </summary>
        void Dispose();
        long Count(IFilterDTO filter = null);
        /// <summary>
        /// Returns AbstractDTO items rather than UserDTO, so callers cast each result to use user
        /// fields.
        /// </summary>
        IEnumerable<AbstractDTO> Find(IFilterDTO filter, 
                                      out long count, 
                                      int? skip = null,
                                      int? pageSize = null);

        IEnumerable<AbstractDTO> Find(IFilterDTO filter);
    }
}
