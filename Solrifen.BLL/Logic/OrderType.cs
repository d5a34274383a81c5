/*
 * Describes whether an order is produced in-house (0) or by a contract manufacturer (1).
 */
namespace Solrifen.BLL.Logic {

    /// <summary>
    /// Тип производства
    /// </summary>
    public static class OrderType {
        public enum eType {
            Internal = 0,
            External = 1
        }

        public static string GetDescription(byte prodType) {
            var s = "не определено";
            // Casting the raw byte lets values 2..255 through, and they fall to the undetermined
            // text.
            switch ((eType)prodType) {
                case eType.Internal:
                    s = "Собственное производство";
                    break;
                case eType.External:
                    s = "Контрактное производство";
                    break;
            }
            return s;
        }
    }
}
