/*
 * Paged list request: filter, start_from and count form the JSON body for documents/outcome, and
 * an unset filter is written as null.
 */
using Solrifen.Fns.Protocol.Logic;

namespace Solrifen.Fns.Protocol.Request
{
    /// <summary>
    /// исходящие документы
    /// </summary>
    public class FnsDocumentsOutcomeRequest : FnsBasicRequest
    {
        public override string Url => "documents/outcome";

        public FnsDocFilter filter { get; set; }
        public int start_from { get; set; }
        public int count { get; set; }

    }
}
