namespace Solrifen.ZPL.Protocol.Enums
{
    /// <summary>
    /// Product field a printable item can be filled from; None means the item uses no product
    /// field.
    /// </summary>
    public enum CustomValue
    {
        None = -1,
        /// <summary>
        /// ИД товара
        /// </summary>
        GTIN,
        /// <summary>
        /// Наименование
        /// </summary>
        Name,
        /// <summary>
        /// Дата выпуска товара
        /// </summary>
        Batch,
        /// <summary>
        /// Уникальный код
        /// </summary>
        SerialNumber,
        /// <summary>
        /// Уровень упаковки
        /// </summary>
        Level,
        /// <summary>
        /// ТН ВЭД ЕАЭС
        /// </summary>
        TNVED,
        /// <summary>
        /// Holds no product field; the name suggests the current date.
        /// </summary>
        DateNow,
        SSCC
    };
}
