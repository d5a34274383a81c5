/*
 * Three data holders: a user's names, a group's name with rights that start as an empty list, and
 * a user entry whose groups array stays null until it is set.
 */
using System.Collections.Generic;

namespace Solrifen.Fns.Protocol.Logic
{
    public class FnsUserInfo
    {
        public string first_name { get; set; }
        public string last_name { get; set; }
        public string middle_name { get; set; }
    }

    public class FnsGroupInfo
    {
        public FnsGroupInfo()
        {
            rights = new List<string>();
        }

        public string group_name { get; set; }
        public List<string> rights { get; set; }
    }

    public class user
    {
        public string user_id { get; set; }
        public string first_name { get; set; }
        public string last_name { get; set; }
        public string[] groups { get; set; }
    }
}
