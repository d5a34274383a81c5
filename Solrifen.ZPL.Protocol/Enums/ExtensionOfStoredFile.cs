namespace Solrifen.ZPL.Protocol.Enums
{
    /// <summary>
    /// Extension of a file stored in printer memory; member names are used as the extension text.
    /// </summary>
    public enum ExtensionOfStoredFile
    {
        /// <summary>
        /// Binary
        /// </summary>
        B,
        /// <summary>
        /// Серия шрифтов E:*.FNT
        /// </summary>
        E,
        /// <summary>
        /// Уникальные имена шрифтов G:*.FNT
        /// </summary>
        G,
        /// <summary>
        /// Comprssd binary = текстовый файл с BINARY ASCII двухзначным шестнадцатеричным кодом (2 символа 0-1 и A-F)
        /// </summary>
        P,
        /// <summary>
        /// Trueseries font B: - шрифт создаётся из полученного в команде TrueType шрифта и сохраняется в символьном формате (16 sets, 1-15 Хz)
        /// </summary>
        T,
        /// <summary>
        /// TrueType font E: или B:*.TTF
        /// </summary>
        X,
        /// <summary>
        /// Файл .NRD создаётся для хранения закассированной внутренним приложением информации
        /// </summary>
        NRD,
        PAC,
        C,
        F,
        H
    };
}
