using System;
using System.Linq;

namespace Solrifen.Common
{
    /// <summary>
    /// Serial Shipping Container Code: extension digit, GS1 company prefix, serial reference and the
    /// GS1 check digit, 18 digits in all.
    /// </summary>
    public static class SSCC18
    {
        private static readonly Random random = new Random();

        public static string GetSSCC(string gs1_prefix)
        {
            string code;
            lock (random)
            {
                code = random.Next(10).ToString() + gs1_prefix;
                while (code.Length < 17)
                    code += random.Next(10).ToString();
            }
            // Weights 3 and 1 alternate from the rightmost digit.
            int sum = code.Select((c, i) => (c - '0') * ((17 - i) % 2 == 1 ? 3 : 1)).Sum();
            return code + (10 - sum % 10) % 10;
        }
    }
}
