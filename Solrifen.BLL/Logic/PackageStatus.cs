/*
 * Gives each package status a Russian label and two CSS class names: one for general indicators
 * and one prefixed with "table-" for table rows. The byte and int overloads cast straight to
 * eStatus and forward to a shared overload, so a stored number must equal the enum value. Color
 * and TableColor group statuses the same way: Unknown shares the New class, and Relabeled,
 * Withdrawal, MoveDestruction, Return and Destruction all share the waste class. Adding a status
 * means updating all three switches.
 */
namespace Solrifen.BLL.Logic {

    /// <summary>
    /// Holds no state: every member is static and depends only on its argument, so calls can be
    /// made in any order.
    /// </summary>
    public static class PackageStatus {

        /// <summary>
        /// Статус упаковки.
        /// </summary>
        public enum eStatus {
            Unknown= -1,
            New = 0,
            Empty = 1,
            Printed = 2,            //используется для PackSeries, распечатан, но не агрегирован
            Aggregated = 3,
            ControlSample = 4,
            Shipped = 5,
            Rejected = 6,
            Waste = 7,
            Relabeled = 8,
            Withdrawal = 9, //вывод из оборота
            MoveDestruction = 10, //на уничтожении
            Return = 11, //возврат получателем
            Destruction = 12, //Фактическое уничтожение
            /// <summary>
            /// Ok has no case in any switch below. It shows the undefined text in Description and
            /// gets an empty class from Color and TableColor.
            /// </summary>
            Ok = 13,
        }

        /// <summary>
        /// A byte covers 0..255, so codes above 13, such as 200, fall to the undefined text.
        /// </summary>
        public static string Description(byte val) {
            return Description((eStatus)val);
        }
        /// <summary>
        /// Unlike the byte overload, an int can carry -1 and so reach the Unknown case.
        /// </summary>
        public static string Description(int val) {
            return Description((eStatus)val);
        }

        /// <summary>
        /// Возвращает описание статуса по коду статуса для русского лангуиджа.
        /// </summary>
        public static string Description(eStatus val) {
            // This start value is also the result for Ok and for undefined codes; Unknown returns
            // the same text explicitly.
            string s = "Не определен";
            switch (val) {
                case eStatus.Unknown:
                    s = "Не определен";
                    break;
                case eStatus.New:
                    s = "Новый";
                    break;
                case eStatus.Empty:
                    s = "Пустой";
                    break;
                case eStatus.Printed:
                    s = "Отпечатан";
                    break;
                case eStatus.Aggregated:
                    s = "Агрегирован";
                    break;
                case eStatus.ControlSample:
                    s = "Контрольный образец";
                    break;
                case eStatus.Shipped:
                    s = "Отгружен";
                    break;
                // Rejected (6) and Waste (7) get different texts here, and below they get
                // different classes.
                case eStatus.Rejected:
                    s = "Брак";
                    break;
                case eStatus.Waste:
                    s = "Отходы";
                    break;
                case eStatus.Relabeled:
                    s = "Перемаркирован";
                    break;
                case eStatus.Withdrawal:
                    s = "Выведен из оборота";
                    break;
                case eStatus.MoveDestruction:
                    s = "На уничтожении";
                    break;
                case eStatus.Return:
                    s = "Возврат";
                    break;
                case eStatus.Destruction:
                    s = "Уничтожен";
                    break;
            }
            return s;
        }
        /// <summary>
        /// Возвращает класс CSS для индикации статуса.
        /// </summary>
        /// <param name="val">Код статуса.</param>
        /// <returns></returns>
        public static string Color(byte val) {
            // Ok and undefined codes return this empty class name.
            string s = "";
            switch ((eStatus)val) {
                case eStatus.Unknown:
                    s = "package-status-new";
                    break;
                case eStatus.New:
                    s = "package-status-new";
                    break;
                case eStatus.Empty:
                    s = "package-status-empty";
                    break;
                case eStatus.Aggregated:
                    s = "package-status-aggregated";
                    break;
                case eStatus.Printed:
                    s = "package-status-printed";
                    break;
                case eStatus.Shipped:
                    // Shipped keeps its own class rather than joining the waste group.
                    s = "package-status-shipped";
                    break;
                case eStatus.Waste:
                    s = "package-status-waste";
                    break;
                case eStatus.Rejected:
                    s = "package-status-rejected";
                    break;
                case eStatus.ControlSample:
                    s = "package-status-control-sample";
                    break;
                // Relabeled through Destruction reuse the waste class, so these five statuses look
                // the same as Waste in the UI.
                case eStatus.Relabeled:
                    s = "package-status-waste";
                    break;
                case eStatus.Withdrawal:
                    s = "package-status-waste";
                    break;
                case eStatus.MoveDestruction:
                    s = "package-status-waste";
                    break;
                case eStatus.Return:
                    s = "package-status-waste";
                    break;
                case eStatus.Destruction:
                    s = "package-status-waste";
                    break;
            }
            return s;
        }

        /// <summary>
        /// Возвращает класс CSS для индикации статуса упаковки.
        /// </summary>
        /// <param name="val">Код статуса.</param>
        /// <returns></returns>
        public static string TableColor(int val) {
            // Narrows the int to a byte before the lookup, so the int is expected to hold a status
            // code between 0 and 255. For example, 3 gives table-package-status-aggregated.
            return TableColor((byte)val);
        }
        /// <summary>
        /// Uses the same grouping as Color with a "table-" prefix, so the two switches must change
        /// together when a status is added or regrouped.
        /// </summary>
        public static string TableColor(byte val) {
            string s = "";
            switch ((eStatus)val) {
                case eStatus.Unknown:
                    s = "table-package-status-new";
                    break;
                case eStatus.New:
                    s = "table-package-status-new";
                    break;
                case eStatus.Empty:
                    s = "table-package-status-empty";
                    break;
                case eStatus.Aggregated:
                    s = "table-package-status-aggregated";
                    break;
                case eStatus.Printed:
                    s = "table-package-status-printed";
                    break;
                case eStatus.Shipped:
                    s = "table-package-status-shipped";
                    break;
                case eStatus.Waste:
                    s = "table-package-status-waste";
                    break;
                case eStatus.Rejected:
                    s = "table-package-status-rejected";
                    break;
                case eStatus.ControlSample:
                    s = "table-package-status-control-sample";
                    break;
                // The same five statuses that share the waste class in Color share the waste row
                // class here.
                case eStatus.Relabeled:
                    s = "table-package-status-waste";
                    break;
                case eStatus.Withdrawal:
                    s = "table-package-status-waste";
                    break;
                case eStatus.MoveDestruction:
                    s = "table-package-status-waste";
                    break;
                case eStatus.Return:
                    s = "table-package-status-waste";
                    break;
                case eStatus.Destruction:
                    s = "table-package-status-waste";
                    break;
            }
            return s;
        }
        
    
    }
}
