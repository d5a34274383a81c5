namespace Solrifen.ZPL.Protocol.Enums
{
    /// <summary>
    /// Encoding of downloaded data; member names are the format letters.
    /// </summary>
    public enum DownloadedFormat
    {
        /// <summary>
        /// Не сжатый ASCII
        /// </summary>
        A,
        /// <summary>
        /// Binary
        /// </summary>
        B,
        /// <summary>
        /// Компрессированный (сжатый) ASCII
        /// </summary>
        C,
        /// <summary>
        /// Comprssd binary = текстовый файл с BINARY ASCII двухзначным шестнадцатеричным кодом (2 символа 0-1 и A-F)
        /// </summary>
        P
    };
}
