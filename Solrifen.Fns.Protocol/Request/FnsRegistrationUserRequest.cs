namespace Solrifen.Fns.Protocol.Request
{
    public class FnsRegistrationUserRequest : FnsBasicRequest
    {
        /// <summary>
        /// Resident registration identifies the user by PEM certificate.
        /// </summary>
        public override string Url => "registration/user_resident";
        /// <summary>
        /// Идентификатор системы поставщика
        /// </summary>
        public string sys_id { get; set; }
        /// <summary>
        /// Публичный сертификат клиента в формате PEM
        /// </summary>
        public string public_cert { get; set; }
        /// <summary>
        /// Имя пользователя
        /// </summary>
        public string first_name { get; set; }
        /// <summary>
        /// Фамилия пользователя
        /// </summary>
        public string last_name { get; set; }
        /// <summary>
        /// Отчество пользователя
        /// </summary>
        public string middle_name { get; set; }
        /// <summary>
        /// Адрес электронной почты пользователя
        /// </summary>
        public string email { get; set; }
    }
}
