/*
 * Turns a printer type byte into a display name. Only code 0 is defined, and every other value
 * returns an empty string.
 */
namespace Solrifen.BLL.Logic{
    /// <summary>
    /// Тип принтера.
    /// </summary>
    public class PrinterType {
        public enum eType { ZebraZT };
        public static string Description(byte type) {
            string s = "";
            eType t = (eType)type;
            switch (t) {
                case eType.ZebraZT:
                    s = "Zebra ZT";
                    break;
            }
            return s;
        }
    }
}
