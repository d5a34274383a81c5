/*
 * Data holder for one document entry: request and document ids, date, sender, system id, type and
 * status.
 */
using System;

namespace Solrifen.Fns.Protocol.Logic
{
    public class FnsDocument
    {
        public string request_id { get; set; }
        public string document_id { get; set; }
        public DateTime date { get; set; }
        public string sender { get; set; }
        public string sys_id { get; set; }
        public int doc_type { get; set; }
        public string doc_status { get; set; }
    }
}
