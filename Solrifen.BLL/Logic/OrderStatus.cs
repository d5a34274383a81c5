/*
 * Maps order status codes to Russian text and decides which statuses count as active. Numeric
 * codes go through eStatus. A second overload accepts upper-case string codes and maps four of
 * them to the same texts. Unknown input of either kind returns the undefined text rather than
 * failing.
 */
namespace Solrifen.BLL.Logic {

    /// <summary>
    /// Статус заказа.
    /// </summary>
    public static class OrderStatus {
        /// <summary>
        /// Статус заказа
        /// </summary>
        public enum eStatus {
            New = 0,
            Finished = 1,
            Running = 2,
            RunningTestMode = 3,
            Suspended = 4,
            Sealed = 5
        }

        /// <summary>
        /// Returns true only for Running (2) and Suspended (4). Null, New, Finished,
        /// RunningTestMode (3) and Sealed all return false; for example, IsActive(3) is false.
        /// </summary>
        public static bool IsActive(int? status) {
            var s = false;

            if (status.HasValue) {

                var st = (eStatus)status.Value;

                if (st == OrderStatus.eStatus.Running || st == OrderStatus.eStatus.Suspended) {
                    s = true;
                }
            }

            return s;
        }

        /// <summary>
        /// Описание статуса на русском языке.
        /// </summary>
        /// <param name="status"></param>
        public static string Description(int status) {

            // Every member has a case, so only codes outside 0..5 keep this default.
            var s = "Не определен";
            switch ((eStatus)status) {
                case eStatus.New:
                    s = "Новый";
                    break;
                case eStatus.Running:
                    s = "Исполняется";
                    break;
                case eStatus.RunningTestMode:
                    s = "Тест";
                    break;
                case eStatus.Finished:
                    s = "Завершен";
                    break;
                case eStatus.Suspended:
                    s = "Приостановлен";
                    break;
                case eStatus.Sealed:
                    s = "Запечатан";
                    break;
            }
            return s;
        }

        /// <summary>
        /// Описание статуса на русском языке.
        /// </summary>
        /// <param name="status"></param>
        public static string Description(string status) {

            // Matching is exact and case-sensitive, so "in progress" or a null string hits no case
            // and returns the default text.
            var s = "Не определен";
            switch (status) {
                case "CREATED":
                    s = "Новый";
                    break;
                case "IN PROGRESS":
                    s = "Исполняется";
                    break;
                case "FINISHED":
                    s = "Завершен";
                    break;
                // RELEASED maps to the suspended text, not to the finished one.
                case "RELEASED":
                    s = "Приостановлен";
                    break;
            }
            return s;
        }
    }
}
