/*
 * Maps a five-state status with an authorization step to a Russian label, a general CSS class and
 * a table-row CSS class. The int overloads cast and delegate to the enum overloads without a range
 * check, so numbers outside 0..4 give empty strings. Error and AuthError are distinct values but
 * share every output.
 */
using System.ComponentModel;

namespace Solrifen.BLL.Logic
{
    public static class FnsUserStatus
    {
        /// <summary>
        /// Authorized follows Registered, and AuthError is a separate failure value at 4. Only code
        /// that compares the enum itself can tell AuthError from Error.
        /// </summary>
        public enum eStatus
        {
            New = 0,
            Registered = 1,
            Authorized = 2,
            Error = 3,
            AuthError = 4
        };

        public static string Description(int status)
        {
            return Description((eStatus) status);
        }

        /// <summary>
        /// Error and AuthError return the same label, so the text alone cannot show which failure
        /// occurred.
        /// </summary>
        public static string Description(eStatus status)
        {
            var s = "";

            switch (status)
            {
                case eStatus.New:
                    s = "Новый";
                    break;
                case eStatus.Registered:
                    s = "Зарегистрирован";
                    break;
                case eStatus.Authorized:
                    s = "Авторизован";
                    break;
                case eStatus.Error:
                    s = "Ошибка";
                    break;
                case eStatus.AuthError:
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
        /// Both failure states give fns-error, while New, Registered and Authorized each have their
        /// own class.
        /// </summary>
        public static string Color(eStatus val)
        {
            string s = "";

            switch (val)
            {
                case eStatus.New:
                    s = "fns-new";
                    break;
                case eStatus.Registered:
                    s = "fns-registered";
                    break;
                case eStatus.Authorized:
                    s = "fns-authorized";
                    break;
                case eStatus.Error:
                    s = "fns-error";
                    break;
                case eStatus.AuthError:
                    s = "fns-error";
                    break;
            }

            return s;
        }

        /// <summary>
        /// This uses the same mapping as Color with a table- prefix, so change both together.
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
                case eStatus.Authorized:
                    s = "table-fns-authorized";
                    break;
                case eStatus.Error:
                    s = "table-fns-error";
                    break;
                case eStatus.AuthError:
                    s = "table-fns-error";
                    break;
            }

            return s;
        }
    }
}
