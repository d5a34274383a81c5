namespace Solrifen.ZPL.Protocol.Enums
{
    /// <summary>
    /// Target of a printer initialization command; member names are the letters sent.
    /// </summary>
    public enum DeviceToInitialize
    {
        /// <summary>
        /// Сброс к заводским параметрам (сброс к установкам по умолчанию)
        /// </summary>
        A,
        /// <summary>
        /// Формат ответа принтера для команд ~HI
        /// </summary>
        B,
        /// <summary>
        /// Принтер сбрасывает EEPROM
        /// </summary>
        E
    };
}
