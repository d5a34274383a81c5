/*
 * Returns one FnsGroup under the group key, which is null until assigned.
 */
using Solrifen.Fns.Protocol.Logic;
using Solrifen.Fns.Protocol.Response;

namespace Solrifen.Fns.Protocol.Response
{
    public class FnsRightsUpdateResponse : FnsBasicResponse
    {
        public FnsGroup group { get; set; }
    }
}
