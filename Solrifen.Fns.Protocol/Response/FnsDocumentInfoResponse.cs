/*
 * Holds one document's metadata; date is a DateTime, which Newtonsoft writes in ISO 8601 form by
 * default, and doc_type is numeric.
 */
using System;
using Newtonsoft.Json;

namespace Solrifen.Fns.Protocol.Response
{
    public class FnsDocumentInfoResponse : FnsBasicResponse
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
