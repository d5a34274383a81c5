/*
 * Carries no fields, so ToJson yields an empty JSON object.
 */
using Solrifen.Fns.Protocol.Response;

namespace Solrifen.Fns.Protocol.Response
{
    public class FnsAddUser2GroupResponse : FnsBasicResponse
    {
    }
}
