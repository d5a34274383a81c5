namespace Solrifen.BLL.Logic
{
    /// <summary>
    /// Вспомогательный класс описывающий алфавит (набоор символов) кода
    /// </summary>
    public static class Alphabet
    {
        /// <summary>
        /// Типы наборов символов кода
        /// </summary>
        public enum eType
        {
            /// <summary>
            /// Цифры и буквы
            /// </summary>
            DigitsLetters = 0, 
            /// <summary>
            /// Только цифры
            /// </summary>
            DigitsOnly = 1, 
            /// <summary>
            /// Только буквы
            /// </summary>
            LettersOnly = 2
        }

        /// <summary>
        /// Возвращает описание типа данных
        /// </summary>
        /// <param name="type">Тип набора символов</param>
        public static string Description(byte type)
        {
            // The default equals the DigitsLetters text, so unknown codes read as digits and
            // letters.
            string retVal = "Цифры и буквы";

            // A byte outside 0..2 casts to an undefined enum value and keeps the default.
            switch ((Alphabet.eType)type)
            {
                case eType.DigitsOnly:
                    retVal = "Только цифры";
                    break;
                case eType.LettersOnly:
                    retVal = "Только буквы";
                    break;
                case eType.DigitsLetters:
                    retVal = "Цифры и буквы";
                    break;
            }

            return retVal;
        }
    }
}
