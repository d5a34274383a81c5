/*
 * Maps numeric document status codes to Russian display text and to CSS class names, and turns one
 * exchange status string into a code. The int overloads cast the value to eStatus and reuse the
 * switch in the matching enum overload, so a database integer and an enum value give the same
 * result. Statuses without a case, and ints outside the enum, fall through to a default.
 */
namespace Solrifen.BLL.Logic
{
    public static class FnsDocumentStatus
    {
        /// <summary>
        /// New and the codes 9 to 12 (FREE, IN_USE, CLOSED, CANCELLED) have no case in Description,
        /// Color or ListColor. They get the default text and an empty class.
        /// </summary>
        public enum eStatus { New = 0, Saved = 1, Sending = 2, Sent = 3, Processed = 4, Accepted = 5, Partial = 6, Rejected = 7, Error = 8, FREE = 9, IN_USE = 10, CLOSED = 11, CANCELLED = 12 }

        /// <summary>
        /// Only the exact, case-sensitive string PROCESSED_DOCUMENT yields Processed. Any other
        /// input, including null and empty, yields Error, so Description shows an unrecognized
        /// reply as a connection error.
        /// </summary>
        public static eStatus Parse(string value)
        {
            eStatus r = eStatus.Error;
            if (value == "PROCESSED_DOCUMENT")
            {
                r = eStatus.Processed;
            }

            return r;
        }
        
        public static string Description(eStatus val)
        {
            // A byte converts implicitly to int, so this call reaches the int overload instead of
            // calling itself. Every enum value from 0 to 12 fits in a byte.
            return Description((byte)val);
        }

        public static string Description(int val)
        {
            // This is the fallback for New, the codes 9 to 12 and any int outside the enum. For
            // example, Description(42) returns this text.
            string r = "Не определен";
            switch ((eStatus)val)
            {
                case eStatus.Saved:
                    r = "Черновик";
                    break;
                case eStatus.Sending:
                    r = "Отправляется";
                    break;
                case eStatus.Sent:
                    r = "Отправлен";
                    break;
                case eStatus.Processed:
                    r = "Обработан";
                    break;
                case eStatus.Accepted:
                    r = "Принят";
                    break;
                case eStatus.Partial:
                    r = "Принят частично";
                    break;
                case eStatus.Error:
                    r = "Ошибка подключения";
                    break;
                case eStatus.Rejected:
                    r = "Отказ";
                    break;
            }
            return r;
        }
        public static string Color(int status)
        {
            // Casting an undefined int to the enum does not throw. The value simply matches no
            // case, so Color(99) returns an empty string.
            return Color((eStatus)status);
        }
        public static string ListColor(int status)
        {
            return ListColor((eStatus)status);
        }
        public static string Color(eStatus val)
        {
            string r = "";
            switch (val)
            {
                case eStatus.Saved:
                    r = "fns-saved";
                    break;
                case eStatus.Sending:
                    r = "fns-sending";
                    break;
                // Sending, Sent and Processed share one class, so in-flight and processed
                // documents look alike. Only Description tells them apart.
                case eStatus.Sent:
                    r = "fns-sending";
                    break;
                case eStatus.Processed:
                    r = "fns-sending";
                    break;
                case eStatus.Accepted:
                    r = "fns-accepted";
                    break;
                case eStatus.Partial:
                    r = "fns-partial";
                    break;
                case eStatus.Error:
                    r = "fns-error";
                    break;
                case eStatus.Rejected:
                    r = "fns-rejected";
                    break;
            }
            return r;
        }
        public static string ListColor(eStatus val)
        {
            // This mirrors Color case for case, with an fns-list- prefix. A status added to one
            // switch needs the matching case in the other.
            string r = "";
            switch (val)
            {
                case eStatus.Saved:
                    r = "fns-list-saved";
                    break;
                case eStatus.Sending:
                    r = "fns-list-sending";
                    break;
                case eStatus.Sent:
                    r = "fns-list-sending";
                    break;
                case eStatus.Processed:
                    r = "fns-list-sending";
                    break;
                case eStatus.Accepted:
                    r = "fns-list-accepted";
                    break;
                case eStatus.Partial:
                    r = "fns-list-partial";
                    break;
                case eStatus.Error:
                    r = "fns-list-error";
                    break;
                case eStatus.Rejected:
                    r = "fns-list-rejected";
                    break;
            }
            return r;
        }
    }
}
