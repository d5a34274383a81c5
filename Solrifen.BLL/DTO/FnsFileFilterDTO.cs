using System.Collections.Generic;

namespace Solrifen.BLL.DTO
{
    /// <summary>
    /// Filter for tax service files; each null field leaves that condition out.
    /// </summary>
    public class FnsFileFilterDTO : Interfaces.IFilterDTO
    {
        /// <summary>
        /// Null means files of every parent document.
        /// </summary>
        public int? fns_document_id { get; set; }
        /// <summary>
        /// Filter by file name.
        /// </summary>
        public string file { get; set; }
        /// <summary>
        /// Статус файла
        /// new = 1, upload_response_with_errors = 2, ready_for_upload = 3, uploaded = 4,
        /// send_error = 5, obsolete = 6, filling_in = 10, processing = 11, processing_error = 12, processed = 13,
        /// partially_processed = 14
        /// </summary>
        public int? status { get; set; }

        /// <summary>
        /// Nullable sort flags: null or false means that column does not order the result.
        /// </summary>
        public bool? sort_by_status { get; set; }
        public bool? sort_by_name { get; set; }

        /// <summary>
        /// Sort direction as text, unlike the boolean direction_asc used by some other filters.
        /// </summary>
        public string direction { get; set; }

        /// <summary>
        /// Several statuses at once, using the codes listed on status.
        /// </summary>
        public List<int> status_list { get; set; }
    }
}
