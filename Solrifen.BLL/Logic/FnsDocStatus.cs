/*
 * Document status strings held as constants, each value spelled the same as its name, so code can
 * compare statuses without retyping literals. Matching is exact string equality, so case and
 * spelling must agree.
 */
namespace Solrifen.BLL.Logic
{
    public static class FnsDocStatus
    {
        public const string PROCESSED_DOCUMENT = "PROCESSED_DOCUMENT";

        /// <summary>
        /// FAILED_RESULT_READY and FAILED are separate values, so a check for one does not match
        /// the other.
        /// </summary>
        public const string FAILED_RESULT_READY = "FAILED_RESULT_READY";

        public const string UPLOADING_DOCUMENT = "UPLOADING_DOCUMENT";

        public const string PROCESSING_DOCUMENT = "PROCESSING_DOCUMENT";

        public const string CORE_PROCESSING_DOCUMENT = "CORE_PROCESSING_DOCUMENT";

        public const string CORE_PROCESSED_DOCUMENT = "CORE_PROCESSED_DOCUMENT";

        public const string FAILED = "FAILED";
    }
}
