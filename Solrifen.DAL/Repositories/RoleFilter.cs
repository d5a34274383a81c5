/*
 * Role search criterion; an empty RoleName matches every role.
 */
using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
    public class RoleFilter : IFilter
    {
        public string RoleName { get; set; }
    }
}
