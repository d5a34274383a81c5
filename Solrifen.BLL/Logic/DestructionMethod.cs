namespace Solrifen.BLL.Logic
{
    /// <summary>
    /// Вспомогательный класс описывающий методы разрушения
    /// </summary>
    public static class DestructionMethod
    {
        /// <summary>
        /// Метод разрушения
        /// </summary>
        public enum eType
        {
            /// <summary>
            /// Codes start at 1; 0 has no member and describes as an empty string.
            /// </summary>
            Crushing = 1,
            SplittingUp = 2,
            Burned = 3,
        }

        /// <summary>
        /// Возвращает описание типа данных
        /// </summary>
        /// <param name="type">Метод разрушения</param>
        public static string Description(int type)
        {
            return Description((eType)type);
        }

        /// <summary>
        /// Возвращает описание типа данных
        /// </summary>
        /// <param name="type">Метод разрушения</param>
        public static string Description(eType type)
        {
            // Unknown codes give an empty string.
            string retVal = "";

            switch (type)
            {
                case eType.Crushing:
                    // The text carries its code in brackets, e.g. "[2] Дробление" for SplittingUp.
                    retVal = $"[{(int)eType.Crushing}] Раздавливание ампулы";
                    break;
                case eType.SplittingUp:
                    retVal = $"[{(int)eType.SplittingUp}] Дробление";
                    break;
                case eType.Burned:
                    retVal = $"[{(int)eType.Burned}] Сжигание";
                    break;
            }

            return retVal;
        }
    }
}
