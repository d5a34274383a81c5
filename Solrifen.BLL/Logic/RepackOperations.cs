namespace Solrifen.BLL.Logic
{
    /// <summary>
    /// Тип операции
    /// </summary>
    public static class RepackOperations
    {
        /// <summary>
        /// Тип операции
        /// </summary>
        public enum eType { Append = 0, Extracted = 1 }

        /// <summary>
        /// Описание операции по коду
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string Description(int type)
        {
            // The cast never fails, so a stored code outside 0 and 1 reaches the switch and gets
            // an empty text.
            return Description((eType)type);
        }
        /// <summary>
        /// Описание операции по типу
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string Description(eType type)
        {
            // Empty string, not null, for any unknown type, so callers can bind the result
            // directly.
            string r = "";

            switch (type)
            {
                case eType.Append:
                    r = "Добавлен";
                    break;
                case eType.Extracted:
                    r = "Извлечен";
                    break;
            }

            return r;
        }
    }
}
