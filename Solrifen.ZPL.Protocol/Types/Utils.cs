using System;
using System.Text;

namespace Solrifen.ZPL.Protocol.Types
{
    internal class Utils
    {
        public static String StringToHexadecimal(String data)
        {
            // Each UTF-8 byte becomes two hex digits joined by dashes, e.g. "AB" gives "41-42".
            String hex = BitConverter.ToString(Encoding.UTF8.GetBytes(data));
            // Dashes become underscores and one is prepended, so "AB" yields "_41_42".
            return String.Format("_{0}", hex.Replace("-", "_"));
        }

        public static String BytesToTwoDigitHexadecimal(Byte[] data)
        {
            // No separators, so { 0x0A, 0xFF } yields "0AFF".
            return BitConverter.ToString(data).Replace("-", String.Empty);
        }

        /// <summary>
        /// Always returns "SOLRIFEN" plus at most three upper-cased characters taken from the name;
        /// throws on null.
        /// </summary>
        public static String FontToPrinterFont(String name)
        {
            if (name.Length > 3)
            {
                StringBuilder builder = new StringBuilder();

                if (name.Contains(" "))
                {
                    // Empty entries are dropped, so repeated spaces do not count as words.
                    string[] words = name.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                    if (words.Length > 2)
                    {
                        // Three or more words: first letter of each of the first three, e.g.
                        // "Times New Roman" gives "TNR".
                        for (int i = 0; i < 3; i++)
                        {
                            builder.Append(words[i][0]);
                        }
                    }
                    else
                    {
                        // Exactly two words: first two letters of the first word plus the first
                        // letter of the second, e.g. "Arial Black" gives "ARB". A shorter first
                        // word is used whole; if only one word remains after splitting, its first
                        // three characters are used.
                        if (words.Length > 1)
                        {
                            builder.AppendFormat("{0}{1}", words[0].Substring(0, Math.Min(2, words[0].Length)), words[1][0]);
                        }
                        else if (words.Length == 1)
                        {
                            builder.Append(words[0].Substring(0, Math.Min(3, words[0].Length)));
                        }
                    }
                }
                else
                {
                    // Single word: its first three characters, e.g. "Verdana" gives "VER".
                    builder.Append(name.Substring(0, 3));
                }

                return String.Format("SOLRIFEN{0}", builder.ToString().ToUpper());
            }
            else
            {
                // Names of three characters or fewer are used whole, so "" gives "SOLRIFEN".
                return String.Format("SOLRIFEN{0}", name.ToUpper());
            }
        }
    }
}
