/*
 * Filter criteria for user searches; the nullable members let a caller leave active, role_id or
 * exclude_used_id unset.
 */
using Solrifen.BLL.Interfaces;

namespace Solrifen.BLL.DTO
{
    public class UserFilterDTO: IFilterDTO
    {
        public string login { get; set; }

        public bool? active { get; set; }

        public int? role_id { get; set; }

        public int? exclude_used_id { get; set; }
    }
}
