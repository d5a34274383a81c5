/*
 * A list of FnsDocument entries together with a total count.
 */
using System.Collections.Generic;
using Solrifen.Fns.Protocol.Logic;
using Newtonsoft.Json;

namespace Solrifen.Fns.Protocol.Response
{
    public class FnsGetDocumentsResponse : FnsBasicResponse
    {
        /// <summary>
        /// Starting with an empty list means a fresh response serializes documents as [] rather
        /// than null.
        /// </summary>
        public FnsGetDocumentsResponse()
        {
            documents = new List<FnsDocument>();
        }
        public List<FnsDocument> documents { get; set; }
        public int total { get; set; }
    }
}
