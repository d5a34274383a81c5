namespace Solrifen.BLL.Logic
{
    /// <summary>
    /// Вспомогательный класс описывающий типы выводов из оборота
    /// </summary>
    public static class DestructionType
    {
        /// <summary>
        /// Тип вывода из оборота
        /// </summary>
        public enum eType
        {
            /// <summary>
            /// Codes start at 1; 0 describes as an empty string.
            /// </summary>
            OwnerDecision = 1,
            Roszdravnadzor = 2,
            Court = 3,
        }

        /// <summary>
        /// Возвращает описание типа данных
        /// </summary>
        /// <param name="type">Тип вывода из оборота</param>
        public static string Description(int type)
        {
            return Description((eType)type);
        }

        /// <summary>
        /// Возвращает описание типа данных
        /// </summary>
        /// <param name="type">Тип вывода из оборота</param>
        public static string Description(eType type)
        {
            // Unknown codes give an empty string.
            string retVal = "";

            switch (type)
            {
                case eType.OwnerDecision:
                    // The code is prefixed in brackets, e.g. "[3] По решению суда" for Court.
                    retVal = $"[{(int)eType.OwnerDecision}] По решению владельца";
                    break;
                case eType.Roszdravnadzor:
                    retVal = $"[{(int)eType.Roszdravnadzor}] По решению Росздравнадзора";
                    break;
                case eType.Court:
                    retVal = $"[{(int)eType.Court}] По решению суда";
                    break;
            }

            return retVal;
        }
    }
}
