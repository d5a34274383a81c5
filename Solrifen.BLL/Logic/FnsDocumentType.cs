/*
 * Maps document type codes to display text of the form "[code] name". The enum values equal the
 * document codes, so a stored integer is cast directly with no lookup table, and the int overload
 * only forwards to the enum overload. Every enum member has a case, and any other code, including
 * one that lies between defined values, returns an empty string. A new document type needs both an
 * enum member and a matching case, or its description stays empty.
 */
namespace Solrifen.BLL.Logic {

    /// <summary>
    /// Типы документов(ФНС)
    /// </summary>
    public static class FnsDocumentType {
        /// <summary>
        /// Members are listed out of numeric order and the values are sparse, so an arbitrary int
        /// can land between members.
        /// </summary>
        public enum eType {         //Документы
            Fns311EndPacking = 311,         //Агрегация завершена
            Fns312ControlSamples = 312,     //Взятие образцов
            Fns313ProductEmission = 313,    //Выпуск готовой продукции
            Fns541MoveDestruction = 541,    //Передача в уничтожение МЗ
            Fns542Destruction = 542,        //Фактическое уничтожение
            Fns552Withdrawal = 552,         //Вывод из оборота
            Fns911UnitPack = 911,         //Упаковка третичная
            Fns912UnitUnpack = 912,         //Расформирование упаковки
            Fns913UnitExtract = 913,         //Извлечение упаковки
            Fns914UnitAppend = 914,         //Добавление упаковки
            Fns915MultiPack = 915,         //Множественная упаковка
            Fns381MoveOwner = 381,         //Отгрузка во владение в порядке хранения
            Fns415MoveOrder = 415,         //Отгрузка по распоряжению
            Fns431MovePlace = 431,         //Смена адреса места хранения
            Fns441MoveUnregisteredOrder = 441,         //Отгрузка по распоряжению незарегистрированному участнику
            Fns811Relabeling = 811,         //Перемаркировка
            Fns252RefusalReceiver = 252          //Отказ получателя
        }

        /// <summary>
        /// A cast int that is not a member, such as 314, still reaches the switch and falls through
        /// to the empty result.
        /// </summary>
        public static string Description(int type) {
            return Description((eType)type);
        }

        /// <summary>
        /// Возвращает описание Типа документа по коду согласно структуре ФНС
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string Description(eType type) {
            // Case order does not affect the result, because each case is matched by value. Each
            // case formats the enum's numeric value; for example, Fns415MoveOrder yields "[415]
            // Отгрузка со склада".
            string s = "";
            switch (type) {
                // The text users see is the string in each case, which can be worded differently
                // from the trailing comment on the enum member.
                case eType.Fns311EndPacking:
                    s = string.Format("[{0}] Агрегация завершена", (int)type);
                    break;
                case eType.Fns312ControlSamples:
                    s = string.Format("[{0}] Отбор образцов", (int)type);
                    break;
                case eType.Fns313ProductEmission:
                    s = string.Format("[{0}] Выпуск готовой продукции", (int)type);
                    break;
                case eType.Fns381MoveOwner:
                    s = string.Format("[{0}] Отгрузка собственнику", (int)type);
                    break;
                case eType.Fns415MoveOrder:
                    s = string.Format("[{0}] Отгрузка со склада", (int)type);
                    break;
                case eType.Fns912UnitUnpack:
                    s = string.Format("[{0}] Расформирование упаковки", (int)type);
                    break;
                case eType.Fns913UnitExtract:
                    s = string.Format("[{0}] Извлечение упаковки", (int)type);
                    break;
                case eType.Fns914UnitAppend:
                    s = string.Format("[{0}] Добавление упаковки", (int)type);
                    break;
                case eType.Fns431MovePlace:
                    s = string.Format("[{0}] Смена адреса", (int)type);
                    break;
                case eType.Fns915MultiPack:
                    s = string.Format("[{0}] Множественная упаковка", (int)type);
                    break;
                case eType.Fns911UnitPack:
                    s = string.Format("[{0}] Третичная упаковка", (int)type);
                    break;
                case eType.Fns441MoveUnregisteredOrder:
                    s = string.Format("[{0}] Отгрузка незарег. участнику", (int)type);
                    break;
                case eType.Fns811Relabeling:
                    s = string.Format("[{0}] Перемаркировка", (int)type);
                    break;
                // Withdrawal, transfer to destruction and actual destruction are separate codes
                // (552, 541 and 542), and each has its own text.
                case eType.Fns552Withdrawal:
                    s = string.Format("[{0}] Вывод из оборота", (int)type);
                    break;
                case eType.Fns541MoveDestruction:
                    s = string.Format("[{0}] Передача на уничтожение", (int)type);
                    break;
                case eType.Fns542Destruction:
                    s = string.Format("[{0}] Фактическое уничтожение", (int)type);
                    break;
                case eType.Fns252RefusalReceiver:
                    s = string.Format("[{0}] Отказ получателя", (int)type);
                    break;
            }
            return s;
        }
    }
}
