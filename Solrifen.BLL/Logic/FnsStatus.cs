/*
 * Maps a four-state status, including Deleted, to a Russian label, a general CSS class and a
 * table-row CSS class. Each int overload casts the number and passes it to the enum overload. No
 * range is checked, so 4 or -1 reaches the switch, matches nothing and yields an empty string.
 */
using System.ComponentModel;

namespace Solrifen.BLL.Logic
{
    public static class FnsStatus
    {
        /// <summary>
        /// Deleted is 2 and Error is 3, unlike FnsGroupStatus where Error is 2. A raw number must
        /// be read with the matching class.
        /// </summary>
        public enum eStatus
        {
            New = 0,
            Registered = 1,
            Deleted = 2,
            Error = 3
        };

        public static string Description(int status)
        {
            return Description((eStatus) status);
        }

        public static string Description(eStatus status)
        {
            string s = "";

            switch (status)
            {
                case eStatus.New:
                    s = "Новый";
                    break;
                case eStatus.Registered:
                    s = "Зарегистрирован";
                    break;
                case eStatus.Deleted:
                    s = "Удален";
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
        /// Registered maps to fns-success here, not to fns-registered as in the group and user
        /// status classes.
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
                    s = "fns-success";
                    break;
                case eStatus.Deleted:
                    s = "fns-deleted";
                    break;
                case eStatus.Error:
                    s = "fns-error";
                    break;
            }

            return s;
        }

        /// <summary>
        /// Keep this in step with Color: each class is the Color class with a table- prefix.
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
                    s = "table-fns-success";
                    break;
                case eStatus.Deleted:
                    s = "table-fns-deleted";
                    break;
                case eStatus.Error:
                    s = "table-fns-error";
                    break;
            }

            return s;
        }
    }
}
