/*
 * Rights-about request with no fields; only its endpoint path matters.
 */
using Newtonsoft.Json;

namespace Solrifen.Fns.Protocol.Request
{
    public class FnsRightsAboutRequest : FnsBasicRequest
    {
        public override string Url => "rights/about";
    }
}
