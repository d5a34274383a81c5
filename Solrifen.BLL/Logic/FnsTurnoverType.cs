namespace Solrifen.BLL.Logic {
    /// <summary>
    /// Типы вида оборота (ФНС)
    /// </summary>
    public static class FnsTurnoverType {
                 
        public enum eType {
            Sale = 1,                      //Продажа
        }

        public static string Description(int type) {
            return Description((eType)type);
        }

        /// <summary>
        /// Возвращает описание Типа вида оборота по коду согласно структуре ФНС
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string Description(eType type) {
            // Only Sale (1) is known. Description(1) gives "[1] Продажа"; any other code gives an
            // empty string.
            string s = "";
            if (type == eType.Sale) {
                s = string.Format("[{0}] Продажа", (int)type);
            }
            return s;
        }
    }
}
