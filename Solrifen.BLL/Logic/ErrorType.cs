namespace Solrifen.BLL.Logic
{
    /// <summary>
    /// Вспомогательный класс описывающий типы ошибок
    /// </summary>
    public static class ErrorType
    {
        /// <summary>
        /// Тип ошибки
        /// </summary>
        public enum eType
        {
            /// <summary>
            /// Внутренняя ошибка системы
            /// </summary>
            InternalError = 0,
            /// <summary>
            /// Невозможноо установить соединение с оборудованием
            /// </summary>
            ConnectionError = 1,
            /// <summary>
            /// Ошибка оборудования при загрузке заказа
            /// </summary>
            LoadOrderError = 2,
            /// <summary>
            /// Ошибка оборудования при запуске заказа на исполнение
            /// </summary>
            StartOrderError = 3
        }

        /// <summary>
        /// Возвращает описание типа данных
        /// </summary>
        /// <param name="type">Тип ошибки</param>
        public static string Description(int? type)
        {
            string retVal = "";

            // Null means no error and gives an empty string; 0 is a real code, InternalError.
            if (type.HasValue)
            {
                return Description((eType)type.Value);
            }

            return retVal;
        }

        /// <summary>
        /// Возвращает описание типа данных
        /// </summary>
        /// <param name="type">Тип ошибки</param>
        public static string Description(eType type)
        {
            // Codes outside 0..3 give an empty string.
            string retVal = "";

            switch (type)
            {
                case eType.InternalError:
                    retVal = "Внутренняя ошибка";
                    break;
                case eType.ConnectionError:
                    retVal = "Нет подключения к оборудованию";
                    break;
                case eType.LoadOrderError:
                    retVal = "Ошибка оборудования при загрузке заказа";
                    break;
                case eType.StartOrderError:
                    retVal = "Ошибка оборудования при запуске заказа на исполнение";
                    break;
            }

            return retVal;
        }
    }
}
