using Solrifen.Log;
using Newtonsoft.Json;
using NLog;

namespace Solrifen.Fns.Protocol.Interface
{
    /// <summary>
    /// ответы формата json
    /// </summary>
    public interface IFnsResponse
    {
        /// <summary>
        /// Serializes the response back to JSON.
        /// </summary>
        string ToJson();
    }

}
