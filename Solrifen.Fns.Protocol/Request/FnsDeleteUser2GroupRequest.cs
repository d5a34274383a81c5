namespace Solrifen.Fns.Protocol.Request
{
    /// <summary>
    /// удалить пользователя из группы
    /// </summary>
    public class FnsDeleteUser2GroupRequest : FnsBasicRequest
    {
        /// <summary>
        /// Both identifiers form the address, so their ShouldSerialize methods keep them out of the
        /// body; null values leave empty path segments.
        /// </summary>
        public override string Url => $"rights/{group_id}/{user_id}";
        /// <summary>
        /// Идентификатор группы
        /// </summary>
        public string  group_id { get; set; }
        /// <summary>
        /// Идентификатор пользователя
        /// </summary>
        public string user_id { get; set; }

        public bool ShouldSerializegroup_id()
        {
            return false;
        }

        public bool ShouldSerializeuser_id()
        {
            return false;
        }
    }
}
