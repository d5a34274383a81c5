namespace Solrifen.ZPL.Protocol.Enums
{
    /// <summary>
    /// Printing method letter.
    /// </summary>
    public enum MediaType
    {
        /// <summary>
        /// Задаётся по умолчанию термотрансфертная печать (2)
        /// </summary>
        T,
        /// <summary>
        /// Прямая термопечать (1)
        /// </summary>
        D
    };
}
