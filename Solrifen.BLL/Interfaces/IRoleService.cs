/*
 * Contract for reading roles, either by an optional id or as a full list; implementations are
 * disposable.
 */
using System;
using System.Collections.Generic;
using Solrifen.BLL.DTO;

namespace Solrifen.BLL.Interfaces
{
    public interface IRoleService:IDisposable
    {
        RoleDTO GetRole(int? id);
        IEnumerable<RoleDTO> GetRoles();
    }
}
