/*
 * Because it derives from FnsDocumentInfoResponse, its JSON also holds the single-document fields
 * alongside documents and total.
 */
using System.Collections.Generic;
using Solrifen.Fns.Protocol.Logic;

namespace Solrifen.Fns.Protocol.Response
{
    public class FnsDocumentsIncomeResponse : FnsDocumentInfoResponse
    {
        public List<FnsDocument> documents { get; set; }
        public int total { get; set; }
    }
}
