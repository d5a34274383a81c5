/*
 * User data holder with id, names and group list; groups is not initialised and stays null until
 * set.
 */
using System.Collections.Generic;

namespace Solrifen.Fns.Protocol.Logic
{
    public class FnsUser
    {
        public string user_id { get; set; }
        public string first_name { get; set; }
        public string last_name { get; set; }
        public string middle_name { get; set; }
        public List<string> groups { get; set; }
    }
}
