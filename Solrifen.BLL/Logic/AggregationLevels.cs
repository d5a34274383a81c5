namespace Solrifen.BLL.Logic
{
    /// <summary>
    /// Уровни агрегации
    /// </summary>
    public class AggregationLevels
    {
        /// <summary>
        /// Уровень агрегации
        /// </summary>
        public enum eLevels
        {
            /// <summary>
            /// Сериализация
            /// </summary>
            Serialization = 0,
            /// <summary>
            /// Бандероль
            /// </summary>
            Wrapper = 1,
            /// <summary>
            /// Гофрокороб
            /// </summary>
            Case = 2,
            /// <summary>
            /// Паллет
            /// </summary>
            Pallet = 3
        }

        /// <summary>
        /// Возвращает описание типа данных
        /// </summary>
        /// <param name="level">Уровень агрегации</param>
        public static string Description(eLevels level)
        {
            // Any value outside the four levels yields this fallback text.
            string retVal = "Не определено";

            // Cases are matched by enum value, so their order here does not matter.
            switch (level)
            {
                case eLevels.Serialization:
                    retVal = "Сериализация";
                    break;
                case eLevels.Case:
                    retVal = "Гофрокороб";
                    break;
                case eLevels.Wrapper:
                    retVal = "Бандероль";
                    break;
                case eLevels.Pallet:
                    retVal = "Паллета";
                    break;
            }

            return retVal;
        }
    }
}
