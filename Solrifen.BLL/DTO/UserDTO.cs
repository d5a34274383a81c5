/*
 * Plain data carrier for a user record: id, name parts, role, login, password, active flag,
 * position and email, with no behaviour of its own.
 */
namespace Solrifen.BLL.DTO
{
    public class UserDTO : AbstractDTO
    {
        public int user_id { get; set; }

        public string first_name { get; set; }

        public string last_name { get; set; }

        public string middle_name { get; set; }

        public int role_id { get; set; }

        public string login { get; set; }

        public string password { get; set; }

        public bool active { get; set; }

        public string position { get; set; }

        public string Email { get; set; }

        /// <summary>
        /// Carried alongside role_id; nothing in this class keeps the two consistent.
        /// </summary>
        public string role_name { get; set; }
    }
}
