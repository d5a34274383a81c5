/*
 * Maps warehouse operation codes to two things: the name of the controller that handles the
 * operation, and a Russian description. Codes are spaced by tens, with Destruction at 85 between
 * 80 and 90. The int overloads cast directly to eType, so a stored number must equal one of these
 * values exactly. Both switches cover every member, and any other number returns an empty string
 * from each. A new operation needs an enum member plus a case in both Controller and Description.
 */
namespace Solrifen.BLL.Logic {
    /// <summary>
    /// Тип операций склада
    /// </summary>
    public static class WarehouseOperationsType {

        //список возможных типов операция
        public enum eType {
            /// <summary>
            /// Values are not consecutive, so a code such as 55 is not a member even though it lies
            /// between Shipment and Relabeling.
            /// </summary>
            Samples = 10,               //Отбор образцов
            Pack = 20,                  //Ручная агрегация
            Repack = 30,                //Переупаковка
            Unpack = 40,                //Распаковка
            Shipment = 50,              //Отгрузка
            Relabeling = 60,            //Перемаркировка
            Withdrawal = 70,            //Вывод из оборота
            MoveDestruction = 80,       //Передача на уничтожение
            Destruction = 85,           //Фактическое уничтожение
            RefusalReciever = 90,       //Возврат получателем
            /// <summary>
            /// Waste sits at 120, apart from the rest, so values 91..119 are not defined.
            /// </summary>
            Waste = 120,                //Отходы
        }

        /// <summary>
        /// Casts without a range check. For example, Description(50) gives the shipment text and
        /// Description(55) gives an empty string.
        /// </summary>
        public static string Description(int type) {
            return Description((eType)type);
        }

        /// <summary>
        /// Возвращает имя контроллера, соответствующее типу операции
        /// </summary>
        /// <param name="type">Тип операции</param>
        /// <returns></returns>
        public static string Controller(int type) {
            // For example, Controller(85) returns "WarehouseDestruction" and Controller(120)
            // returns "WarehouseWaste".
            return Controller((eType)type);
        }

        /// <summary>
        /// Возвращает имя контроллера, соответствующее типу операции
        /// </summary>
        /// <param name="type">Тип операции</param>
        /// <returns></returns>
        public static string Controller(eType type) {
            // The empty start value is what undefined codes return, so a caller gets an empty
            // controller name for them.
            var c = "";
            switch(type) {
                case eType.Samples:
                    c = "WarehouseSamples";
                    break;
                case eType.Shipment:
                    c = "WarehouseShipment";
                    break;
                case eType.Waste:
                    c = "WarehouseWaste";
                    break;
                case eType.Repack:
                    c = "WarehouseRepack";
                    break;
                case eType.Unpack:
                    c = "WarehouseUnpack";
                    break;
                case eType.Pack:
                    c = "WarehousePack";
                    break;
                case eType.Relabeling:
                    c = "WarehouseRelabeling";
                    break;
                case eType.Withdrawal:
                    c = "WarehouseWithdrawal";
                    break;
                case eType.MoveDestruction:
                    c = "WarehouseMoveDestruction";
                    break;
                case eType.Destruction:
                    c = "WarehouseDestruction";
                    break;
                // RefusalReciever (90) routes to WarehouseReturn rather than to a controller named
                // after the enum member.
                case eType.RefusalReciever:
                    c = "WarehouseReturn";
                    break;
            }
            return c;
        }


        /// <summary>
        /// Возвращает русское описание операции
        /// </summary>
        /// <param name="type">Тип операции</param>
        /// <returns></returns>
        public static string Description(eType type) {
            // Case order differs from enum order, but each case is matched by value, so the order
            // does not change any result.
            var s = "";
            switch(type) {
                case eType.Samples:             //Отбор образцов
                    s = "Отбор образцов";
                    break;
                case eType.Shipment:            //Отгрузка продукции
                    s = "Отгрузка продукции";
                    break;
                case eType.Waste:               //Отходы
                    s = "Отходы";
                    break;
                case eType.Repack:              //Переупаковка
                    s = "Переупаковка";
                    break;
                case eType.Unpack:              //Распаковка
                    s = "Распаковка";
                    break;
                case eType.Pack:                //Ручная агрегация
                    s = "Ручная агрегация";
                    break;
                case eType.Relabeling:          //Перемаркировка
                    s = "Перемаркировка";
                    break;
                case eType.Withdrawal:          //Вывод из оборота
                    s = "Вывод из оборота";
                    break;
                case eType.MoveDestruction:         //Передача на уничтожение
                    s = "Передача на уничтожение";
                    break;
                case eType.Destruction:         //Фактическое уничтожение
                    s = "Фактическое уничтожение";
                    break;
                case eType.RefusalReciever:     //Возврат получателем
                    s = "Возврат получателем";
                    break;
            }
            return s;
        }
    }
}
