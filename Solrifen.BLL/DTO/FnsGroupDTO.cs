/*
 * Holds a group with its name, string group_id, status, error text, owner and date, plus lists of
 * its right links and user links.
 */
using System;
using System.Collections.Generic;

namespace Solrifen.BLL.DTO
{
    public class FnsGroupDTO:AbstractDTO
    {
        /// <summary>
        /// Creates both lists so a new instance can be filled with Add at once.
        /// </summary>
        public FnsGroupDTO()
        {
            group2right = new List<FnsGroup2RightDTO>();
            group2user = new List<FnsGroup2UserDTO>();
        }
        public int id { get; set; }

        public string group_name { get; set; }

        public string group_id { get; set; }

        public int status { get; set; }

        public string fns_error { get; set; }

        public string owner_name { get; set; }

        public int owner_id { get; set; }

        public DateTime date { get; set; }

        public List<FnsGroup2RightDTO> group2right { get; set; }

        public List<FnsGroup2UserDTO> group2user { get; set; }
    }
}
