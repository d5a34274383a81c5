/*
 * Maps a three-state group status to a Russian label, a general CSS class and a table-row CSS
 * class. The int overloads cast without a range check and delegate to the enum overloads. Any
 * number other than 0, 1 or 2 therefore yields an empty string from each method.
 */
using System.ComponentModel;


namespace Solrifen.BLL.Logic
{
    public static class FnsGroupStatus
    {
        /// <summary>
        /// These are the numbers the int overloads accept, so they must stay 0, 1 and 2 for
        /// existing callers.
        /// </summary>
        public enum eStatus
        {
            New = 0,
            Registered = 1,
            Error = 2
        };

        public static string Description(int status)
        {
            return Description((eStatus)status);
        }

        public static string Description(eStatus status)
        {
            string s = "";

            switch (status)
            {
                case eStatus.New:
                    s = "Новая";
                    break;
                case eStatus.Registered:
                    s = "Зарегистрирована";
                    break;
                case eStatus.Error:
                    s = "Ошибка";
                    break;
            }

            return s;
        }

        public static string Color(int status)
        {
            return Color((eStatus) status);
        }

        public static string TableColor(int status)
        {
            return TableColor((eStatus) status);
        }

        /// <summary>
        /// Each state has its own class here. Registered maps to fns-registered, whereas FnsStatus
        /// styles its Registered as fns-success.
        /// </summary>
        public static string Color(eStatus val)
        {
            var s = "";

            switch (val)
            {
                case eStatus.New:
                    s = "fns-new";
                    break;
                case eStatus.Registered:
                    s = "fns-registered";
                    break;
                case eStatus.Error:
                    s = "fns-error";
                    break;
            }

            return s;
        }

        /// <summary>
        /// This mirrors Color with a table- prefix; for example, Error gives table-fns-error.
        /// </summary>
        public static string TableColor(eStatus val)
        {
            var s = "";

            switch (val)
            {
                case eStatus.New:
                    s = "table-fns-new";
                    break;
                case eStatus.Registered:
                    s = "table-fns-registered";
                    break;
                case eStatus.Error:
                    s = "table-fns-error";
                    break;
            }

            return s;
        }
    }
}
