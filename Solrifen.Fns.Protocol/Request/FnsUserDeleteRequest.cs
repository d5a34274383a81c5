namespace Solrifen.Fns.Protocol.Request
{
    /// <summary>
    /// удалить пользователя (родитель)
    /// </summary>
    public class FnsUserDeleteRequest : FnsBasicRequest
    {
        /// <summary>
        /// user_id in the address only.
        /// </summary>
        public override string Url => $"users/{user_id}";
        /// <summary>
        /// Идентификатор пользователя
        /// </summary>
        public string user_id { get; set; }

        public bool ShouldSerializeuser_id()
        {
            return false;
        }
    }
}
