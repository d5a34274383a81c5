namespace Solrifen.Fns.Protocol.Request
{
    public class FnsTokenNonResidentRequest : FnsBasicRequest
    {
        /// <summary>
        /// Exchanges the code for a token using a password.
        /// </summary>
        public override string Url => "token";
        /// <summary>
        /// Код для получения токена
        /// </summary>
        public string code { get; set; }
        /// <summary>
        /// Пароль
        /// </summary>
        public string password { get; set; }
    }
}
