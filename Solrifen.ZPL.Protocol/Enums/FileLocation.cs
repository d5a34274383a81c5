namespace Solrifen.ZPL.Protocol.Enums
{
    /// <summary>
    /// Printer memory device, named by its drive letter.
    /// </summary>
    public enum FileLocation
    {
        /// <summary>
        /// Флэш-карта
        /// </summary>
        A,
        /// <summary>
        /// Вспомогательная карта памяти
        /// </summary>
        B,
        /// <summary>
        /// RAM память принтера
        /// </summary>
        E,
        /// <summary>
        /// Времменный файл
        /// </summary>
        R,
        /// <summary>
        /// EEPROM
        /// </summary>
        Z
    };
}
