/*
 * Has no fields of its own, so its JSON form is an empty object.
 */
using Solrifen.Fns.Protocol.Response;

namespace Solrifen.Fns.Protocol.Response
{
    public class FnsCancelDocumentResponse : FnsBasicResponse
    {
    }
}
