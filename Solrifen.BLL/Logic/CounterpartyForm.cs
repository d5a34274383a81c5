namespace Solrifen.BLL.Logic
{
    /// <summary>
    /// Вспомогательный класс описывающий формы регистрации контрагентов
    /// </summary>
    public static class CounterpartyForm
    {
        /// <summary>
        /// Тип контрагента
        /// </summary>
        public enum eType
        {
            /// <summary>
            /// Юридическое лицо
            /// </summary>
            UL = 0,
            /// <summary>
            /// Физическое лицо
            /// </summary>
            FL = 1
        }
        /// <summary>
        /// Возвращает описание типа данных
        /// </summary>
        /// <param name="type">Тип контрагента</param>
        public static string Description(int type)
        {
            // Integer codes are cast unchecked; values other than 0 and 1 describe as an empty
            // string.
            return Description((eType)type);
        }

        /// <summary>
        /// Возвращает описание типа данных
        /// </summary>
        /// <param name="type">Тип контрагента</param>
        public static string Description(eType type)
        {
            // Empty for any value other than UL and FL.
            string retVal = "";

            switch (type)
            {
                case eType.UL:
                    retVal = "Юридическое лицо";
                    break;
                case eType.FL:
                    retVal = "Физическое лицо";
                    break;
            }

            return retVal;
        }
    }
}
