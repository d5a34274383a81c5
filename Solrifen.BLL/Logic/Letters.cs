/*
 * Maps a letter-case code to Russian text: 0 gives the uppercase text and 1 gives the lowercase
 * text.
 */
namespace Solrifen.BLL.Logic {
    /// <summary>
    /// Регистр написания буквы.
    /// </summary>
    public static class Letters {
        public enum eType { UpperCase, LowerCase };
        public static string Description(byte type) {
            // The default is the uppercase text, so any byte other than 1, such as 7, reads as
            // uppercase.
            string s = "Заглавные";
            eType t = (eType)type;
            switch (t) {
                case eType.UpperCase:
                    s = "Заглавные";
                    break;
                case eType.LowerCase:
                    s = "Строчные";
                    break;
            }
            return s;
        }
    }
}
