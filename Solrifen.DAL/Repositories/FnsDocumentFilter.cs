/*
 * Holds the criteria and sort settings for querying FNS documents: optional status, date text,
 * source type, id and serial, a status list and a type. It also has four sort flags and a
 * direction flag, whose starting values the constructor sets.
 */
using System.Collections.Generic;

using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories {
    public class FnsDocumentFilter : IFilter {

        /// <summary>
        /// The four sort flags start false and direction_asc starts true, so a new filter asks for
        /// no sorting and ascending order; the nullable criteria, strings and statusList start
        /// null.
        /// </summary>
        public FnsDocumentFilter()
        {
            sort_by_date = false;
            sort_by_status = false;
            sort_by_type = false;
            sort_by_id = false;

            direction_asc = true;
        }

        public int? status { get; set; }

        public string date { get; set; }

        public int? source_type { get; set; }

        public int? source_id { get; set; }

        public string source_serial { get; set; }

        public bool sort_by_date { get; set; }

        public bool sort_by_status { get; set; }

        public bool sort_by_type { get; set; }

        public bool sort_by_id { get; set; }

        public bool direction_asc { get; set; }

        public List<int> statusList { get; set; }

        public int? type { get; set; }
    }
}
