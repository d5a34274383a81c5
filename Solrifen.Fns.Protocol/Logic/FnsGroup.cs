/*
 * Group data holder; rights starts as an empty list, while users stays null until it is assigned.
 */
using System.Collections.Generic;

namespace Solrifen.Fns.Protocol.Logic
{
    public class FnsGroup
    { 
        public FnsGroup()
        {
            rights = new List<string>();
        }

        public string group_name { get; set; }
        public List<string> rights { get; set; }
        public string group_id { get; set; }
        public List<FnsUser> users { get; set; }
    }
}
