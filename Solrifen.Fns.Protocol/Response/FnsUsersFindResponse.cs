/*
 * A page of FnsUser entries with a total; the constructor starts users as an empty list, so it
 * serializes as [] until entries are added.
 */
using System.Collections.Generic;
using Solrifen.Fns.Protocol.Logic;
using Newtonsoft.Json;

namespace Solrifen.Fns.Protocol.Response
{
    public class FnsUsersFindResponse : FnsBasicResponse
    {
        public FnsUsersFindResponse()
        {
            users = new List<FnsUser>();
        }
        public List<FnsUser> users { get; set; }
        public int total { get; set; }
    }
}
