/*
 * Maps source type codes 0 through 10 to plain Russian names. Unlike the contract and document
 * lookups, this text has no "[code]" prefix. The int overload casts and forwards to the enum
 * overload. Every member has a case, so only codes outside 0..10 come back empty.
 */
namespace Solrifen.BLL.Logic {
    /// <summary>
    /// Типы источников (ФНС)
    /// </summary>
    public static class FnsSourceType {
                
        /// <summary>
        /// Values are consecutive from 0, and Destruction at 10 is the last member.
        /// </summary>
        public enum eType {
            Batch       = 0,                      //Серия
            Samples     = 1,                      //Отбор образцов
            Repack      = 2,                      //Переупаковка
            Shipment    = 3,                      //Отгрузка
            Unpack      = 4,                      //Распаковка
            Pack        = 5,                      //Ручная агрегация
            Relabeling  = 6,                      //Перемаркировка
            Withdrawal      = 7,                      //Вывод из оборота
            MoveDestruction     = 8,                      //Передача на уничтожение
            Return          = 9,                      //Возврат от получателя
            Destruction     = 10,
        }

        /// <summary>
        /// Negative numbers and values above 10, such as 11, match no case and produce an empty
        /// string.
        /// </summary>
        public static string Description(int type) {
            return Description((eType)type);
        }

        /// <summary>
        /// Возвращает описание Типа источника по коду согласно структуре ФНС
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string Description(eType type) {
            // This start value is returned for undefined codes. Batch (0) returns "Серия", even
            // though 0 is also the default value of an unset int.
            string s = "";
            switch (type) {
                case eType.Batch:
                    s = "Серия";
                    break;
                case eType.Samples:
                    s = "Отбор образцов";
                    break;
                case eType.Repack:
                    s = "Переупаковка";
                    break;
                case eType.Shipment:
                    s = "Отгрузка";
                    break;
                case eType.Unpack:
                    s = "Распаковка";
                    break;
                case eType.Pack:
                    s = "Ручная агрегация";
                    break;
                case eType.Relabeling:
                    s = "Перемаркировка";
                    break;
                case eType.Withdrawal:
                    s = "Вывод из оборота";
                    break;
                case eType.MoveDestruction:
                    s = "Передача на уничтожение";
                    break;
                case eType.Return:
                    s = "Возврат от получателя";
                    break;
                case eType.Destruction:
                    s = "Фактическое уничтожение";
                    break;
            }
            return s;
        }
    }
}
