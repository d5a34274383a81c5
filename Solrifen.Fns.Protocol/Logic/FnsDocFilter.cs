/*
 * Query filter with ShouldSerialize methods in the naming pattern that serializers such as
 * Json.NET follow. Null or empty strings and a null doc_type are left out of the serialised filter
 * instead of being sent as empty values.
 */
using System;

namespace Solrifen.Fns.Protocol.Logic
{
    public class FnsDocFilter
    {
        public string start_date { get; set; }
        public string end_date { get; set; }
        public string document_id { get; set; }
        public string request_id { get; set; }
        public int? doc_type { get; set; }
        public string doc_status { get; set; }

        /// <summary>
        /// An empty string counts as unset, the same as null.
        /// </summary>
        public bool ShouldSerializestart_date()
        {
            return !String.IsNullOrEmpty(start_date);
        }

        public bool ShouldSerializeend_date()
        {
            return !String.IsNullOrEmpty(end_date);
        }

        public bool ShouldSerializedocument_id()
        {
            return !String.IsNullOrEmpty(document_id);
        }

        public bool ShouldSerializerequest_id()
        {
            return !String.IsNullOrEmpty(request_id);
        }

        public bool ShouldSerializedoc_status()
        {
            return !String.IsNullOrEmpty(doc_status);
        }

        public bool ShouldSerializedoc_type()
        {
            return doc_type.HasValue;
        }
    }
}
