/*
 * Maps the three operation outcomes to Russian display text through Description, and to the
 * protocol words Accepted, Partial and Rejected through Textual. The Textual words match the
 * Result strings in FnsDocumentResponseList.
 */
namespace Solrifen.Fns.Protocol.Logic
{
    public static class FnsOperationResult
    {
        public enum eResult
        {
            Accepted,
            Partial,
            Rejected
        }

        /// <summary>
        /// The int overloads cast without checking: 0 is Accepted, 1 is Partial, 2 is Rejected, and
        /// any other value returns an empty string.
        /// </summary>
        public static string Description(int result)
        {
            return Description((eResult)result);
        }

        public static string Description(eResult result)
        {
            string value = "";
            switch (result)
            {
                case eResult.Accepted:
                    value = "Успешно";
                    break;
                case eResult.Partial:
                    value = "Частично";
                    break;
                case eResult.Rejected:
                    value = "Отклонено";
                    break;
            }
            return value;
        }

        public static string Textual(int result)
        {
            return Textual((eResult)result);
        }

        public static string Textual(eResult result)
        {
            // These words must stay the same as the operation_result values the parser compares
            // against.
            string value = "";
            switch (result)
            {
                case eResult.Accepted:
                    value = "Accepted";
                    break;
                case eResult.Partial:
                    value = "Partial";
                    break;
                case eResult.Rejected:
                    value = "Rejected";
                    break;
            }
            return value;
        }
    }
}
