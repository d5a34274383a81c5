namespace Solrifen.BLL.Logic
{
    /// <summary>
    /// Вспомогательный класс описывающий типы проверки качества
    /// </summary>
    public static class ControlStatus
    {
        /// <summary>
        /// Статус проверки
        /// </summary>
        public enum eStatus
        {
            /// <summary>
            /// New has no text or style; it returns an empty string in every method below.
            /// </summary>
            New = 0, 
            Saved = 1, 
            Done = 2
        }

        /// <summary>
        /// Возвращает описание типа данных
        /// </summary>
        /// <param name="status">Статус проверки</param>
        public static string Description(eStatus status)
        {
            // Only Saved and Done have texts; New and unknown codes give an empty string.
            string retVal = "";

            switch (status)
            {
                case eStatus.Saved:
                    retVal = "Сохранено";
                    break;
                case eStatus.Done:
                    retVal = "Выполнено";
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Возвращает описание типа данных
        /// </summary>
        /// <param name="status">Статус проверки</param>
        public static string Description(int status)
        {
            return Description((eStatus)status);
        }

        /// <summary>
        /// Возвращает цвет типа данных
        /// </summary>
        /// <param name="status">Статус проверки</param>
        public static string Color(int status)
        {
            // The int overloads cast unchecked and share the enum switches, so they give the same
            // results as the enum versions.
            return Color((eStatus)status);
        }
        /// <summary>
        /// Возвращает цвет типа данных для списка
        /// </summary>
        /// <param name="status">Статус проверки</param>
        public static string ListColor(int status)
        {
            return ListColor((eStatus)status);
        }

        /// <summary>
        /// Возвращает цвет типа данных
        /// </summary>
        /// <param name="val">Статус проверки</param>
        public static string Color(eStatus val)
        {
            // New and unknown statuses get no style class.
            string retVal = "";

            switch (val)
            {
                case eStatus.Saved:
                    retVal = "control-saved";
                    break;
                case eStatus.Done:
                    retVal = "control-done";
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Возвращает цвет типа данных для списка
        /// </summary>
        /// <param name="val">Статус проверки</param>
        public static string ListColor(eStatus val)
        {
            // List variant of Color with the same empty result for New and unknown values.
            string retVal = "";

            switch (val)
            {
                case eStatus.Saved:
                    retVal = "control-list-saved";
                    break;
                case eStatus.Done:
                    retVal = "control-list-done";
                    break;
            }

            return retVal;
        }
    }
}
