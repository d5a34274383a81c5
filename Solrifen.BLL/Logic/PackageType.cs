/*
 * Describes package types in three forms: a Russian name, a lowercase prefix ending in an
 * underscore, and a one-letter abbreviation in brackets. Each form has an int overload that casts
 * and forwards to the enum overload. Only Packet, Wrapper, Case and Pallet have cases, so Unknown
 * (4) and any undefined code get an empty string from all three.
 */
namespace Solrifen.BLL.Logic {
    public static class PackageType {

        /// <summary>
        /// Тип упаковки.
        /// </summary>
        public enum eType {
            /// <summary>
            /// Values are consecutive from 0, so int codes 0..3 map to the four named kinds and 4
            /// maps to Unknown.
            /// </summary>
            Packet = 0,
            Wrapper = 1,
            Case = 2,
            Pallet = 3,
            Unknown = 4
        }

        public static string Description(int type) {
            return Description((eType)type);
        }

        /// <summary>
        /// Вернуть описание типа упаковки для русского языка.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string Description(eType type) {
            // This empty start value is what Unknown and undefined codes return.
            var s = "";
            switch (type) {
                case eType.Packet:
                    s = "Упаковка";
                    break;
                case eType.Wrapper:
                    s = "Бандероль";
                    break;
                case eType.Case:
                    s = "Гофрокороб";
                    break;
                case eType.Pallet:
                    s = "Паллета";
                    break;
            }
            return s;
        }

        /// <summary>
        /// For example, Prefix(2) returns "case_", while Prefix(4) returns an empty string.
        /// </summary>
        public static string Prefix(int type) {
            return Prefix((eType)type);
        }

        /// <summary>
        /// Таблица префиксов для типов упаковок(для отображения в клиенте).
        /// </summary>
        public static string Prefix(eType type) {
            var s = "";
            switch(type) {
                case eType.Packet:
                    s = "packet_";
                    break;
                case eType.Wrapper:
                    s = "wrapper_";
                    break;
                case eType.Case:
                    s = "case_";
                    break;
                case eType.Pallet:
                    s = "pallet_";
                    break;
            }
            return s;
        }

        /// <summary>
        /// For example, Short(3) returns "[П]"; the brackets are part of the returned text.
        /// </summary>
        public static string Short(int type) {
            return Short((eType)type);
        }

        /// <summary>
        /// Вернуть аббревиатуру типа упаковки для русского языка.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string Short(eType type) {
            var s = "";
            switch (type) {
                case eType.Packet:
                    s = "[У]";
                    break;
                case eType.Wrapper:
                    s = "[Б]";
                    break;
                case eType.Case:
                    s = "[Г]";
                    break;
                case eType.Pallet:
                    s = "[П]";
                    break;
            }
            return s;
        }
    }
}
