namespace Solrifen.Common.Enums
{
    /// <summary>
    /// Values are stored as byte codes and read back by cast, so existing numbers must not change
    /// and new ones must stay within 0-255.
    /// </summary>
    public enum DateFormat
    {
        MMsYYYY = 0, //MM yyyy
        MMslYYYY = 1, //MM/yyyy
        MMdYYYY = 2, //MM.yyyy
        MMdashYYYY = 3, //MM-yyyy
        MMYYYY = 4, //MMyyyy
        DDsMMsYYYY = 5, //dd MM yyyy
        DDslMMslYYYY = 6, //dd/MM/yyyy
        DDdMMdYYYY = 7, //dd.MM.yyyy
        DDdashMMdashYYYY = 8, //dd-MM-yyyy
        DDMMYYYY = 9 //ddmmyyyy
    }
}
