/*
 * Defines the lifecycle states of a file and turns each state into display text and CSS class
 * names. Parse turns a textual result code into a state. Description gives a Russian label, and
 * Color and ListColor give the styling classes for detail and list views. Each int overload casts
 * the number and passes it to the enum overload, so a caller holding a raw number gets the same
 * answer as one holding the enum.
 */
using System.ComponentModel;

namespace Solrifen.BLL.Logic
{
    public static class FnsFileStatus
    {
        /// <summary>
        /// The numbers are explicit because the int overloads cast directly. Renumbering a member
        /// changes what every existing int maps to.
        /// </summary>
        public enum eStatus
        {
            Saved = 0,
            Sending = 1,
            Sent = 2,
            Processed = 3,
            FailedResult = 4,
            Accepted = 5,
            Partial = 6,
            Rejected = 7,
            Canceled = 8,
            Error = 9
        }

        /// <summary>
        /// Matching is exact and case-sensitive on two codes. Every other value falls to Sent
        /// instead of throwing, including null or a lowercase variant such as "processed_document".
        /// </summary>
        public static eStatus Parse(string value)
        {
            switch (value)
            {
                case "PROCESSED_DOCUMENT":
                    return eStatus.Processed;

                case "FAILED_RESULT_READY":
                    return eStatus.FailedResult;

                default:
                    return eStatus.Sent;
            }
        }

        /// <summary>
        /// The cast does not check the range. An int outside 0..9, such as 12, reaches the enum
        /// overload, matches no case and comes back as an empty string.
        /// </summary>
        public static string Description(int status)
        {
            return Description((eStatus)status);
        }

        public static string Description(eStatus status)
        {
            // This stays empty when no case matches, which is the result for undefined values.
            var description = "";

            switch (status)
            {
                case eStatus.Saved:
                    description = "Черновик";
                    break;
                case eStatus.Sending:
                    description = "Отправляется";
                    break;
                case eStatus.Sent:
                    description = "Ожидание ответа";
                    break;
                case eStatus.Processed:
                    description = "Обработан";
                    break;
                case eStatus.FailedResult:
                    description = "Ошибка обработки";
                    break;
                case eStatus.Accepted:
                    description = "Принят";
                    break;
                case eStatus.Partial:
                    description = "Принят частично";
                    break;
                case eStatus.Rejected:
                    description = "Отказ";
                    break;
                case eStatus.Error:
                    description = "Ошибка подключения";
                    break;
                case eStatus.Canceled:
                    description = "Отменен";
                    break;
            }

            return description;
        }

        public static string Color(int status)
        {
            return Color((eStatus) status);
        }

        public static string ListColor(int status)
        {
            return ListColor((eStatus) status);
        }

        /// <summary>
        /// Several states share a class, so only a few looks appear: Sending and Sent both give
        /// fns-sending, and Processed and Accepted give fns-accepted. FailedResult, Rejected, Error
        /// and Canceled all give fns-rejected, while Saved and Partial keep their own classes.
        /// Undefined values give an empty string.
        /// </summary>
        public static string Color(eStatus val)
        {
            var s = "";

            switch (val)
            {
                case eStatus.Saved:
                    s = "fns-saved";
                    break;
                case eStatus.Sending:
                    s = "fns-sending";
                    break;
                case eStatus.Sent:
                    s = "fns-sending";
                    break;
                case eStatus.Processed:
                    s = "fns-accepted";
                    break;
                case eStatus.FailedResult:
                    s = "fns-rejected";
                    break;
                case eStatus.Accepted:
                    s = "fns-accepted";
                    break;
                case eStatus.Partial:
                    s = "fns-partial";
                    break;
                case eStatus.Rejected:
                    s = "fns-rejected";
                    break;
                case eStatus.Error:
                    s = "fns-rejected";
                    break;
                case eStatus.Canceled:
                    s = "fns-rejected";
                    break;
            }

            return s;
        }

        /// <summary>
        /// This uses the same grouping as Color, with a fns-list- prefix. Edit the two switches
        /// together, or a state will be styled differently in list and detail views.
        /// </summary>
        public static string ListColor(eStatus val)
        {
            var s = "";

            switch (val)
            {
                case eStatus.Saved:
                    s = "fns-list-saved";
                    break;
                case eStatus.Sending:
                    s = "fns-list-sending";
                    break;
                case eStatus.Sent:
                    s = "fns-list-sending";
                    break;
                case eStatus.Processed:
                    s = "fns-list-accepted";
                    break;
                case eStatus.FailedResult:
                    s = "fns-list-rejected";
                    break;
                case eStatus.Partial:
                    s = "fns-list-partial";
                    break;
                case eStatus.Accepted:
                    s = "fns-list-accepted";
                    break;
                case eStatus.Rejected:
                    s = "fns-list-rejected";
                    break;
                case eStatus.Error:
                    s = "fns-list-rejected";
                    break;
                case eStatus.Canceled:
                    s = "fns-list-rejected";
                    break;
            }

            return s;
        }
    }
}
