using System;
using System.Security.Cryptography;
using System.Text;

namespace Solrifen.Common
{
    /// <summary>
    /// Random keys (serial numbers) drawn from a chosen set of characters.
    /// </summary>
    public static class RandomGenerator
    {
        // Codes as in Solrifen.BLL.Logic.Alphabet.eType and Letters.eType, which orders and settings store.
        public enum eAlphabet { NumbersLetters, Numbers, Letters }
        public enum eLetters { Upper, Lower }

        private static readonly RandomNumberGenerator rng = RandomNumberGenerator.Create();

        /// <summary>
        /// size characters; digits, latin letters or both (null: both), upper case unless letters is Lower.
        /// </summary>
        public static string GetUniqueKey(int size, byte? alphabet, byte? letters)
        {
            string digits = "0123456789", latin = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            if (letters == (byte)eLetters.Lower)
                latin = latin.ToLowerInvariant();
            string chars = alphabet == (byte)eAlphabet.Numbers ? digits : alphabet == (byte)eAlphabet.Letters ? latin : digits + latin;
            var data = new byte[4 * size];
            rng.GetBytes(data);
            var key = new StringBuilder(size);
            for (int i = 0; i < size; i++)
                key.Append(chars[(int)(BitConverter.ToUInt32(data, 4 * i) % (uint)chars.Length)]);
            return key.ToString();
        }
    }
}
