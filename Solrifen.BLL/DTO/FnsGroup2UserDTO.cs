/*
 * Links one user id to one group id as its own row.
 */
namespace Solrifen.BLL.DTO
{
    public class FnsGroup2UserDTO:AbstractDTO
    {

        public int id { get; set; }

        public int user_id { get; set; }
        
        public int group_id { get; set; }
    }
}
