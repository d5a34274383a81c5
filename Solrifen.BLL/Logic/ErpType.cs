/*
 * Turns a stored ERP system code into a display name. Only code 0 is defined, and any other byte
 * returns the undetermined text.
 */
namespace Solrifen.BLL.Logic{

    /// <summary>
    /// Тип ERP системы
    /// </summary>
    public static class ErpType {
        public enum eType {
            OneEs=0,
        }

        public static string GetDescription(byte prodType) {
            var s = "не определено";
            eType t = (eType)prodType;
            switch (t) {
                case eType.OneEs:
                    s = "1С";
                    break;
            }
            return s;
        }
    }
}
