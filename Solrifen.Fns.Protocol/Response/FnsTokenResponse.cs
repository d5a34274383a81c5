using Newtonsoft.Json;

namespace Solrifen.Fns.Protocol.Response
{
    /// <summary>
    /// Token issued after exchanging the code.
    /// </summary>
    public class FnsTokenResponse:FnsBasicResponse
    {
        /// <summary>
        /// Токен
        /// </summary>
        public string token { get; set; }
        /// <summary>
        /// Время жизни в секундах
        /// </summary>
        public int life_time { get; set; }
    }
}
