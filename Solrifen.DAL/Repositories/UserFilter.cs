using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
    /// <summary>
    /// Criteria for user searches; every member that is set narrows the result.
    /// </summary>
    public class UserFilter : IFilter
    {
        public string login { get; set; }
        public bool? active { get; set; }
        public int? role_id { get; set; }
        /// <summary>
        /// Leaves out the user with this id.
        /// </summary>
        public int? exclude_used_id { get; set; }
    }
}
