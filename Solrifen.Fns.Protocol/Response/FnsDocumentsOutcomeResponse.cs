/*
 * A page of FnsDocument entries plus a total; documents stays null unless it is set.
 */
using System.Collections.Generic;
using Solrifen.Fns.Protocol.Logic;

namespace Solrifen.Fns.Protocol.Response
{
    public class FnsDocumentsOutcomeResponse : FnsBasicResponse
    {
        public List<FnsDocument> documents { get; set; }
        public int total { get; set; }
    }
}
