namespace Solrifen.Fns.Protocol.Request
{
    public class FnsRegistrationUserNonResidentRequest : FnsBasicRequest
    {
        /// <summary>
        /// Non-resident registration uses a username and password instead of a certificate.
        /// </summary>
        public override string Url => "registration/user_nonresident";
        /// <summary>
        /// Идентификатор системы поставщика
        /// </summary>
        public string sys_id { get; set; }
        /// <summary>
        /// Имя пользователя
        /// </summary>
        public string username { get; set; }
        /// <summary>
        /// Пароль пользователя
        /// </summary>
        public string password { get; set; }
        /// <summary>
        /// Имя пользователя
        /// </summary>
        public string first_name { get; set; }
        /// <summary>
        /// Фамилия пользователя
        /// </summary>
        public string last_name { get; set; }
    
    }
}
