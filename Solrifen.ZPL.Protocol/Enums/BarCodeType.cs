namespace Solrifen.ZPL.Protocol.Enums
{
    /// <summary>
    /// Kind of barcode an item prints.
    /// </summary>
    public enum BarCodeType
    {
        /// <summary>
        /// Код 128
        /// </summary>
        Code128,
        /// <summary>
        /// Data Matrix
        /// </summary>
        DataMatrix
    };
}
