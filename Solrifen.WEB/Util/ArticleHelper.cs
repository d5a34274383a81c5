using System;
using System.Web;

namespace Solrifen.WEB.Util
{
    /// <summary>
    /// Функции для работы с кодом маркировки
    /// </summary>
    public static class ArticleHelper
    {
        /// <summary>
        /// Обрамляем строку квадратными скобками
        /// </summary>
        public static string Decorate(string str)
        {
            // Wraps the value in square brackets, for example "ABC" becomes "[ABC]"; a null value
            // gives "[]".
            return string.Format("[{0}]", str);
        }

        /// <summary>
        /// Очищаем декорированную строку
        /// </summary>
        public static string Clean(string str)
        {
            // Strips every leading and trailing bracket, not just one pair, so "[[A]]" becomes
            // "A"; inner brackets stay. A null value throws.
            return str.Trim('[', ']');
        }
    }
}
