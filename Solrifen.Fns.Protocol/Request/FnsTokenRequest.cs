namespace Solrifen.Fns.Protocol.Request
{
    public class FnsTokenRequest : FnsBasicRequest
    {
        /// <summary>
        /// Exchanges the code for a token using a signature.
        /// </summary>
        public override string Url => "token";
        /// <summary>
        /// Код для получения токена
        /// </summary>
        public string code { get; set; }
        /// <summary>
        /// Подпись
        /// </summary>
        public string signature { get; set; }
    }
}
