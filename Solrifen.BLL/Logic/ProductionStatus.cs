/*
 * Turns production job status codes into Russian display text and into CSS class names, one for a
 * detail panel (Color) and one for a list row (ListColor). Each int method casts the raw value to
 * eStatus, and the enum overload of Description forwards to the int one. Only codes 0 to 12 have
 * cases. Codes 13 to 19 and out-of-range ints get the default text and an empty class.
 */
namespace Solrifen.BLL.Logic
{
    public static class ProductionStatus
    {
        /// <summary>
        /// Codes 13 (Restarting) through 19 (Manufactured) are declared but have no case below. For
        /// them Description returns the fallback, and both color methods return an empty string.
        /// </summary>
        public enum eStatus { New = 0, Enqueued = 1, Generation = 2, InProgress = 3, Done = 4, Failed = 5, Finished = 6, Interrupted = 7,
                                Preparation = 8, Loading = 9, Aggregation = 10, Starting = 11, ConnectionLost = 12,
                                Restarting = 13, TerminalReady = 14, Updated = 15, NotValidate = 16, Defective = 17, Depreciated = 18, Manufactured = 19 }

        public static string Description(int val)
        {
            // This is the default for codes without a case. Description(15) (Updated) and
            // Description(-1) both return it.
            string r = "Не определен";
            switch ((eStatus)val)
            {
                case eStatus.New:
                    r = "Новое";
                    break;
                case eStatus.Enqueued:
                    r = "В очереди";
                    break;
                case eStatus.Generation:
                    r = "Генерация";
                    break;
                case eStatus.InProgress:
                    r = "Исполняется";
                    break;
                case eStatus.Done:
                    r = "Выполнено";
                    break;
                case eStatus.Failed:
                    r = "Ошибка";
                    break;
                case eStatus.Finished:
                    r = "Завершено";
                    break;
                case eStatus.Interrupted:
                    r = "Приостановлено";
                    break;
                case eStatus.Preparation:
                    r = "Подготовка";
                    break;
                case eStatus.Loading:
                    r = "Загрузка";
                    break;
                // The cases do not follow enum order: Starting (11) comes before Aggregation (10).
                // This has no effect, because a switch matches by value.
                case eStatus.Starting:
                    r = "Запуск";
                    break;
                case eStatus.Aggregation:
                    r = "Агрегация";
                    break;
                case eStatus.ConnectionLost:
                    r = "Нет подключения";
                    break;
            }
            return r;
        }
        public static string Description(eStatus val)
        {
            // The cast to int makes the call bind to the int overload instead of calling itself.
            return Description((int)val);
        }
        /// <summary>
        /// Color and ListColor have no eStatus overload. An enum does not convert to int
        /// implicitly, so callers holding an enum value must cast it to int first.
        /// </summary>
        public static string Color(int val)
        {
            string r = "";
            switch ((eStatus)val)
            {
                case eStatus.New:
                    r = "production-status-new";
                    break;
                case eStatus.Enqueued:
                    r = "production-status-enqueued";
                    break;
                // Generation and InProgress share the in-progress class here. ListColor, by
                // contrast, gives Generation its own class.
                case eStatus.Generation:
                    r = "production-status-in-progress";
                    break;
                case eStatus.InProgress:
                    r = "production-status-in-progress";
                    break;
                case eStatus.Done:
                    r = "production-status-done";
                    break;
                case eStatus.Failed:
                    r = "production-status-failed";
                    break;
                case eStatus.Finished:
                    r = "production-status-finished";
                    break;
                case eStatus.Interrupted:
                    r = "production-status-interrupted";
                    break;
                case eStatus.Preparation:
                    r = "production-status-preparation";
                    break;
                case eStatus.Loading:
                    r = "production-status-loading";
                    break;
                // Starting reuses the loading class, and ConnectionLost below reuses the failed
                // class. The panel therefore cannot tell either pair apart by color.
                case eStatus.Starting:
                    r = "production-status-loading";
                    break;
                case eStatus.Aggregation:
                    r = "production-status-aggregation";
                    break;
                case eStatus.ConnectionLost:
                    r = "production-status-failed";
                    break;
            }
            return r;
        }
        public static string ListColor(int val)
        {
            // This is the same mapping as Color with a production-list- prefix, except that
            // Generation has its own class. Starting and ConnectionLost are still merged into
            // loading and failed.
            string r = "";
            switch ((eStatus)val)
            {
                case eStatus.New:
                    r = "production-list-status-new";
                    break;
                case eStatus.Enqueued:
                    r = "production-list-status-enqueued";
                    break;
                case eStatus.Generation:
                    r = "production-list-status-generation";
                    break;
                case eStatus.InProgress:
                    r = "production-list-status-in-progress";
                    break;
                case eStatus.Done:
                    r = "production-list-status-done";
                    break;
                case eStatus.Failed:
                    r = "production-list-status-failed";
                    break;
                case eStatus.Finished:
                    r = "production-list-status-finished";
                    break;
                case eStatus.Interrupted:
                    r = "production-list-status-interrupted";
                    break;
                case eStatus.Preparation:
                    r = "production-list-status-preparation";
                    break;
                case eStatus.Loading:
                    r = "production-list-status-loading";
                    break;
                case eStatus.Starting:
                    r = "production-list-status-loading";
                    break;
                case eStatus.Aggregation:
                    r = "production-list-status-aggregation";
                    break;
                case eStatus.ConnectionLost:
                    r = "production-list-status-failed";
                    break;
            }
            return r;
        }
    }
}
