/*
 * Maps a batch status, given as an enum, int or byte, to a Russian display label or to a CSS class
 * name for the batch view and for batch lists. The int overload of Description casts and delegates
 * to the enum overload, while Color and ListColor cast the byte themselves. Each lookup starts
 * from a default and overwrites it in a switch, so values outside 0–4 are not rejected but get
 * that default.
 */
namespace Solrifen.BLL.Logic
{
    /// <summary>
    /// Вспомогательный класс описывающий статусы партий
    /// </summary>
    public static class BatchStatus
    {
        /// <summary>
        /// Статус партии
        /// </summary>
        public enum eStatus
        {
            /// <summary>
            /// Новая
            /// </summary>
            New = 0, 
            /// <summary>
            /// В производстве
            /// </summary>
            InProgress = 1, 
            /// <summary>
            /// Завершена
            /// </summary>
            Finished = 2, 
            /// <summary>
            /// Произведена
            /// </summary>
            Done = 3,
            /// <summary>
            /// Ошибка
            /// </summary>
            Failed = 4
        }

        /// <summary>
        /// Возвращает описание типа данных
        /// </summary>
        /// <param name="val">Статус партии</param>
        public static string Description(int val)
        {
            // Any int casts to eStatus without a check, so a value such as 7 reaches the switch
            // and comes back as the undefined-label default.
            return Description((eStatus)val);
        }

        /// <summary>
        /// Возвращает описание типа данных
        /// </summary>
        /// <param name="val">Статус партии</param>
        public static string Description(eStatus val)
        {
            string retVal = "Не определен";

            // The cases are not in enum order, but each of the five members has its own case, so
            // the order has no effect on the result.
            switch (val)
            {
                case eStatus.New:
                    retVal = "Новая";
                    break;
                case eStatus.Done:
                    retVal = "Произведена";
                    break;
                case eStatus.InProgress:
                    retVal = "В производстве";
                    break;
                case eStatus.Finished:
                    retVal = "Завершена";
                    break;
                case eStatus.Failed:
                    retVal = "Ошибка";
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Возвращает цвет типа данных
        /// </summary>
        /// <param name="val">Статус партии</param>
        public static string Color(byte val)
        {
            // Unknown values, such as a byte of 5 or 255, keep this class, which does not follow
            // the batch-status-* naming used for the real statuses.
            string retVal = "text-success";

            // Each of the five members picks a batch-status-<state> class, and a new status needs
            // its own case here to get one.
            switch ((eStatus)val)
            {
                case eStatus.New:
                    retVal = "batch-status-new";
                    break;
                case eStatus.Done:
                    retVal = "batch-status-done";
                    break;
                case eStatus.InProgress:
                    retVal = "batch-status-in-progress";
                    break;
                case eStatus.Finished:
                    retVal = "batch-status-finished";
                    break;
                case eStatus.Failed:
                    retVal = "batch-status-failed";
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Возвращает цвет типа данных для списка
        /// </summary>
        /// <param name="val">Статус партии</param>
        public static string ListColor(byte val)
        {
            // This method has the same default and the same switch shape as Color but uses
            // batch-list-status-* names, so a new status has to be added here, in Color and in
            // Description.
            string retVal = "text-success";

            switch ((eStatus)val)
            {
                case eStatus.New:
                    retVal = "batch-list-status-new";
                    break;
                case eStatus.Done:
                    retVal = "batch-list-status-done";
                    break;
                case eStatus.InProgress:
                    retVal = "batch-list-status-in-progress";
                    break;
                case eStatus.Finished:
                    retVal = "batch-list-status-finished";
                    break;
                case eStatus.Failed:
                    retVal = "batch-list-status-failed";
                    break;
            }

            return retVal;
        }
    }
}
