namespace Solrifen.BLL.DTO
{
    /// <summary>
    /// Links a user group to one right it holds.
    /// </summary>
    public class FnsGroup2RightDTO:AbstractDTO
    {
        public int id { get; set; }

        public int? group_id { get; set; }//id пользовательской группы

        public string right { get; set; }//Полномочия из родительской группы

        public string description { get; set; }

        /// <summary>
        /// Navigation to the owning group. It can be null when only group_id is loaded.
        /// </summary>
        public virtual FnsGroupDTO fns_group { get; set; }
    }
}
