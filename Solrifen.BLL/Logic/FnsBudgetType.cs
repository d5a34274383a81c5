namespace Solrifen.BLL.Logic {
    /// <summary>
    /// Типы бюджетов (ФНС)
    /// </summary>
    public static class FnsBudgetType {

        public enum eType {
            PrivateBudget = 1,                      //Собственные средства
            StateBudgets = 2,                       //Гос.бюджет
        }

        /// <summary>
        /// The cast is unchecked; codes other than 1 and 2 give an empty string.
        /// </summary>
        public static string Description(int type) {
            return Description((eType)type);
        }

        /// <summary>
        /// Возвращает описание Типа бюджета по коду согласно структуре ФНС
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string Description(eType type) {
            string s = "";
            switch (type) {
                case eType.PrivateBudget:
                    // The bracketed code comes from the enum value, e.g. Description(2) gives "[2]
                    // Гос.бюджет".
                    s = string.Format("[{0}] Собственные средства", (int)type);
                    break;
                case eType.StateBudgets:
                    s = string.Format("[{0}] Гос.бюджет", (int)type);
                    break;

            }
            return s;
        }
    }
}
