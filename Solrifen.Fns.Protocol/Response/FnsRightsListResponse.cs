/*
 * A page of FnsGroup entries together with a total count.
 */
using System.Collections.Generic;
using Solrifen.Fns.Protocol.Logic;
using Newtonsoft.Json;

namespace Solrifen.Fns.Protocol.Response
{
    public class FnsRightsListResponse : FnsBasicResponse
    {
        public FnsRightsListResponse()
        {
            // Pre-filled with an empty list, so on a fresh response groups serializes as [] rather
            // than null.
            groups =new List<FnsGroup>();
        }
        /// <summary>
        /// группы
        /// </summary>
        public List<FnsGroup> groups { get; set; }
        public int total { get; set; }
    }
}
