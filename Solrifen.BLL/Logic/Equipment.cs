/*
 * Maps equipment status and equipment type codes to user-facing text. It also maps status codes to
 * CSS text classes for display. Each lookup is a switch that starts from a default value, so a
 * code without a case falls back to that default instead of throwing.
 */
namespace Solrifen.BLL.Logic {

    /// <summary>
    /// Статус состояния оборудования
    /// </summary>
    public class EquipmentStatus {
        public enum eStatus {
            Idle = 0,
            Busy = 1,
            Inactive = 2,
            Disabled = 3,
            Error = 4
        }
        /// <summary>
        /// Returns the Russian status text. Error has no case, so Error, and any other undefined
        /// code, keeps the default unknown text; for example, (eStatus)4 returns it.
        /// </summary>
        public static string Description(eStatus s) {
            var t = "Не известно";

            switch (s) {
                case eStatus.Idle:
                    t = "Свободна";
                    break;
                case eStatus.Busy:
                    t = "Занята";
                    break;
                case eStatus.Inactive:
                    t = "Нет подключения";
                    break;
                case eStatus.Disabled:
                    t = "Отключена";
                    break;
            }
            return t;
        }

        /// <summary>
        /// Picks a CSS text class. Idle, Error and undefined codes all end up with text-info, so
        /// only Busy, Inactive and Disabled get a class of their own.
        /// </summary>
        public static string Color(eStatus s) {
            var t = "text-info";

            switch (s) {
                case eStatus.Idle:
                    t = "text-info";
                    break;
                case eStatus.Inactive:
                    t = "text-danger";
                    break;
                case eStatus.Busy:
                    t = "text-warning";
                    break;
                case eStatus.Disabled:
                    t = "text-disabled";
                    break;
            }
            return t;
        }
    }


    /// <summary>
    /// Тип оборудования
    /// </summary>
    public static class EquipmentType {
        public enum eType {
            Ocs = 0,
            Scanware = 1,
            MarkingCore = 2
        }
        /// <summary>
        /// Casts the raw byte to eType. Codes 3..255 match no case and return an empty string.
        /// </summary>
        public static string Description(byte type) {
            string s = "";
            switch ((eType)type) {
                case eType.Ocs:
                    s = "OCS";
                    break;
                case eType.Scanware:
                    s = "Scanware";
                    break;
                case eType.MarkingCore:
                    s = "MarkingCore";
                    break;
            }
            return s;
        }
    }
}
