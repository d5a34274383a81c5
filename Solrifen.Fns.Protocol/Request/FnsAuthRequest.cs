using System.Xml.Serialization;

namespace Solrifen.Fns.Protocol.Request
{
    /// <summary>
    /// Login request; all four fields are written to the JSON body.
    /// </summary>
    public class FnsAuthRequest : FnsBasicRequest
    {
        public override string Url => "auth";
        /// <summary>
        /// Идентификатор системы поставщика
        /// </summary>
        public string client_id { get; set; }
        /// <summary>
        /// Ключ доступа
        /// </summary>
        public string client_secret { get; set; }
        /// <summary>
        /// Идентификатор пользователя
        /// </summary>
        public string user_id { get; set; }
        /// <summary>
        /// Тип авторизации
        /// </summary>
        public string auth_type { get; set; }
    }
}
