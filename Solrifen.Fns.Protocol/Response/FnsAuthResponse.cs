using Newtonsoft.Json;

namespace Solrifen.Fns.Protocol.Response
{
    /// <summary>
    /// Reply to auth; the code is then exchanged for a token.
    /// </summary>
    public class FnsAuthResponse: FnsBasicResponse
    {
        /// <summary>
        /// Код для получения токена
        /// </summary>
        public string code { get; set; }
    }
}
