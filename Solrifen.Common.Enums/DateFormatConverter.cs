/*
 * Converts between DateFormat values and .NET custom date patterns, and parses date text with
 * them. FormatToString maps each value to its pattern, and the byte and view overloads build on
 * it. StringToFormat maps a pattern back to a value. StringToDateTime parses with the invariant
 * culture, either against one given layout or by trying every layout in turn.
 */
using System;
using System.Globalization;

namespace Solrifen.Common.Enums
{
    public class DateFormatConverter
    {
        public static string FormatToString(DateFormat format)
        {
            // Stays empty for a value outside the ten members, so (DateFormat)42 returns "".
            var result = string.Empty;
            switch (format)
            {
                case DateFormat.MMsYYYY:
                    // Upper-case MM is the month in .NET patterns; lower-case mm would mean
                    // minutes.
                    result = "MM yyyy";
                    break;
                case DateFormat.MMslYYYY:
                    result = "MM/yyyy";
                    break;
                case DateFormat.MMdYYYY:
                    result = "MM.yyyy";
                    break;
                case DateFormat.MMdashYYYY:
                    result = "MM-yyyy";
                    break;
                case DateFormat.MMYYYY:
                    result = "MMyyyy";
                    break;
                case DateFormat.DDsMMsYYYY:
                    result = "dd MM yyyy";
                    break;
                case DateFormat.DDslMMslYYYY:
                    result = "dd/MM/yyyy";
                    break;
                case DateFormat.DDdMMdYYYY:
                    result = "dd.MM.yyyy";
                    break;
                case DateFormat.DDdashMMdashYYYY:
                    result = "dd-MM-yyyy";
                    break;
                case DateFormat.DDMMYYYY:
                    result = "ddMMyyyy";
                    break;
            }

            return result;
        }

        public static string FormatToString(byte? format)
        {
            var result = string.Empty;
            if (format != null)
            {
                // The byte is cast unchecked, so 10 maps to no member and yields "", as null does.
                result = FormatToString((DateFormat) format.Value);
            }

            return result;
        }

        public static string FormatToViewString(DateFormat format)
        {
            // "dd/MM/yyyy" becomes "DD/MM/YYYY", a label for display rather than a pattern to
            // parse with.
            return FormatToString(format).ToUpper();
        }

        public static string FormatToViewString(byte? format)
        {
            return FormatToString(format).ToUpper();
        }

        public static DateFormat StringToFormat(string format)
        {
            // Unmatched text falls back to MMsYYYY, so bad input looks the same as "MM yyyy".
            var result = DateFormat.MMsYYYY;
            // Lower-casing makes the match case-insensitive, so view strings such as "DD/MM/YYYY"
            // map back to their value; a null format throws here.
            switch (format.ToLower())
            {
                //MM yyyy
                case "mm yyyy":
                    result = DateFormat.MMsYYYY;
                    break;
                //MM/yyyy
                case "mm/yyyy":
                    result = DateFormat.MMslYYYY;
                    break;
                //MM.yyyy
                case "mm.yyyy":
                    result = DateFormat.MMdYYYY;
                    break;
                //MM-yyyy
                case "mm-yyyy":
                    result = DateFormat.MMdashYYYY;
                    break;
                //MMyyyy
                case "mmyyyy":
                    result = DateFormat.MMYYYY;
                    break;
                //dd MM yyyy
                case "dd mm yyyy":
                    result = DateFormat.DDsMMsYYYY;
                    break;
                //dd/MM/yyyy
                case "dd/mm/yyyy":
                    result = DateFormat.DDslMMslYYYY;
                    break;
                //dd.MM.yyyy
                case "dd.mm.yyyy":
                    result = DateFormat.DDdMMdYYYY;
                    break;
                //dd-MM-yyyy
                case "dd-mm-yyyy":
                    result = DateFormat.DDdashMMdashYYYY;
                    break;
                //ddmmyyyy
                case "ddmmyyyy":
                    result = DateFormat.DDMMYYYY;
                    break;
            }

            return result;
        }

        public static DateTime StringToDateTime(string date, DateFormat format)
        {
            // ParseExact throws FormatException unless the text fits the pattern exactly.
            return DateTime.ParseExact(date, FormatToString(format), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The text may be in any of the DateFormat layouts; the first that fits is taken.
        /// </summary>
        public static DateTime StringToDateTime(string date)
        {
            // Values come in ascending order, so month-year layouts are tried first: "01012024"
            // fails MMyyyy and then fits ddMMyyyy as 1 January 2024.
            foreach (DateFormat format in Enum.GetValues(typeof(DateFormat)))
            {
                if (DateTime.TryParseExact(date, FormatToString(format), CultureInfo.InvariantCulture, DateTimeStyles.None, out var result))
                {
                    return result;
                }
            }
            // When no layout fits, a general invariant-culture parse is tried, which throws on
            // text it cannot read.
            return DateTime.Parse(date, CultureInfo.InvariantCulture);
        }
    }
}
