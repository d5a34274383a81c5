/*
 * Base type for JSON responses; ToJson serializes the public properties of the runtime type,
 * indented.
 */
using Solrifen.Fns.Protocol.Interface;
using Newtonsoft.Json;

namespace Solrifen.Fns.Protocol.Response
{
    public class FnsBasicResponse : IFnsResponse
    {
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
