/*
 * Turns a quality-control check type into a label that starts with its number in brackets; for
 * example, Quality gives "[1] " followed by its Russian name. The int overload casts and delegates
 * to the enum one.
 */
namespace Solrifen.BLL.Logic
{
    public static class ControlType
    {
        public enum eType
        {
            Quality = 1,
            Archive = 2,
            Requirements = 3,
            Bank = 4,
            Unit = 5
        }

        /// <summary>
        /// Возвращает описание типа данных
        /// </summary>
        /// <param name="type">Тип проверки</param>
        public static string Description(eType type)
        {
            string retVal = "";

            // Only Quality, Archive and Requirements have cases. Bank, Unit and any other value,
            // such as 0, leave the empty string.
            switch (type)
            {
                case eType.Quality:
                    retVal = $"[{(int)eType.Quality}] Качество";
                    break;
                case eType.Archive:
                    retVal = $"[{(int)eType.Archive}] Архивные образцы";
                    break;
                case eType.Requirements:
                    retVal = $"[{(int)eType.Requirements}] Соответствие требованиям";
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Возвращает описание типа данных
        /// </summary>
        /// <param name="type">Тип проверки</param>
        public static string Description(int type)
        {
            return Description((eType)type);
        }
    }
}
