namespace Solrifen.BLL.Logic
{
    /// <summary>
    /// Класс, описывающий статусы
    /// </summary>
    public static class WarehouseOperationsStatus
    {
        /// <summary>
        /// Статус операции
        /// </summary>
        public enum eStatus { New = 0, Saved = 1, Done = 2 }
        /// <summary>
        /// Описание статуса
        /// </summary>
        /// <param name="status">Статус из базы данных</param>
        /// <returns>Статус</returns>
        public static string Description(eStatus status)
        {
            // New has no case, so both New (0) and any unknown code give an empty text.
            string r = "";

            switch (status)
            {
                case eStatus.Saved:
                    r = "Сохранено";
                    break;
                case eStatus.Done:
                    r = "Выполнено";
                    break;
            }

            return r;
        }
        /// <summary>
        /// Описание статуса
        /// </summary>
        /// <param name="status">Статус из базы данных</param>
        /// <returns>Статус</returns>
        public static string Description(int status)
        {
            // An out-of-range code such as 5 is cast without a check and falls through to an empty
            // text.
            return Description((eStatus)status);
        }
        /// <summary>
        /// Цвет фона в панели информации
        /// </summary>
        /// <param name="status">Статус из базы данных</param>
        /// <returns></returns>
        public static string Color(int status)
        {
            return Color((eStatus)status);
        }
        /// <summary>
        /// Цвет фона в строке списка документов
        /// </summary>
        /// <param name="status">Статус из базы данных</param>
        /// <returns></returns>
        public static string ListColor(int status)
        {
            return ListColor((eStatus)status);
        }
        /// <summary>
        /// Цвет фона в панели информации
        /// </summary>
        /// <param name="val">Статус из базы данных</param>
        /// <returns></returns>
        public static string Color(eStatus val)
        {
            // New and unknown statuses get no CSS class, so the panel keeps its default
            // background.
            string r = "";
            switch (val)
            {
                case eStatus.Saved:
                    r = "control-saved";
                    break;
                case eStatus.Done:
                    r = "control-done";
                    break;
            }
            return r;
        }
        /// <summary>
        /// Цвет фона в строке списка документов
        /// </summary>
        /// <param name="val">Статус из базы данных</param>
        /// <returns></returns>
        public static string ListColor(eStatus val)
        {
            // The list row class mirrors Color with a "control-list-" prefix; keep both switches
            // in step when adding a status.
            string r = "";
            switch (val)
            {
                case eStatus.Saved:
                    r = "control-list-saved";
                    break;
                case eStatus.Done:
                    r = "control-list-done";
                    break;
            }
            return r;
        }
    }
}
