/*
 * Base type for JSON requests: each subclass supplies the endpoint path, and ToJson serializes its
 * public properties, indented.
 */
using Solrifen.Fns.Protocol.Interface;
using Newtonsoft.Json;

namespace Solrifen.Fns.Protocol.Request
{
    
    public abstract class FnsBasicRequest : IFnsRequest
    {
        public abstract string Url { get; }

        /// <summary>
        /// Under the Newtonsoft ShouldSerialize convention, this keeps Url out of the body.
        /// </summary>
        public bool ShouldSerializeUrl()
        {
            return false;
        }

        public virtual string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
