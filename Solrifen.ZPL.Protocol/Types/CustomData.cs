/*
 * Holds label field values keyed by CustomValue and can fill them with random sample values. The
 * indexer reads a missing key as an empty string and adds or replaces on write, while AutoGenerate
 * replaces the whole set with one generated value per field.
 */
using System.Collections.Generic;
using System.Text;
using Solrifen.ZPL.Protocol.Enums;

namespace Solrifen.ZPL.Protocol.Types
{
    public class CustomData
    {
        private static readonly List<string> names = new List<string> { "Анальгин", "Пенталгин", "Диклофенак", "Нольпаза" };
        private static readonly System.Random rnd = new System.Random();

        public string this[CustomValue item]
        {
            get
            {
                if (data.ContainsKey(item))
                    return data[item];
                else
                    return string.Empty;
            }
            set
            {
                if (data.ContainsKey(item))
                    data[item] = value;
                else
                    data.Add(item, value);
            }
        }

        private readonly Dictionary<CustomValue, string> data;

        public CustomData()
        {
            data = new Dictionary<CustomValue, string>();
        }

        /// <summary>
        /// Appends count random decimal digits, so leading zeros can occur and a count of 0 gives
        /// an empty string.
        /// </summary>
        private static string GenerateNumber(int count)
        {
            var sb = new StringBuilder();
            for (var i = 0; i < count; i++)
                sb.Append(rnd.Next(0, 10));
            return sb.ToString();
        }

        /// <summary>
        /// Clearing first keeps the Add calls from hitting an existing key; the set ends with eight
        /// entries.
        /// </summary>
        public void AutoGenerate()
        {
            data.Clear();
            data.Add(CustomValue.GTIN, AutoGenerate(CustomValue.GTIN));
            data.Add(CustomValue.Name, AutoGenerate(CustomValue.Name));
            data.Add(CustomValue.Batch, AutoGenerate(CustomValue.Batch));
            data.Add(CustomValue.SerialNumber, AutoGenerate(CustomValue.SerialNumber));
            data.Add(CustomValue.Level, AutoGenerate(CustomValue.Level));
            data.Add(CustomValue.TNVED, AutoGenerate(CustomValue.TNVED));
            data.Add(CustomValue.DateNow, AutoGenerate(CustomValue.DateNow));
            data.Add(CustomValue.SSCC, AutoGenerate(CustomValue.SSCC));
        }

        /// <summary>
        /// Lengths are a 14-digit GTIN, a 6-digit batch, an 18-digit serial and a 4-digit TNVED;
        /// the SSCC is "(00)" plus 18 digits, 22 characters in all. A type not listed gives an
        /// empty string.
        /// </summary>
        public static string AutoGenerate(CustomValue type)
        {
            switch (type)
            {
            case CustomValue.GTIN:  return GenerateNumber(14);
            case CustomValue.Name:  return names[rnd.Next(0, names.Count)];
            case CustomValue.Batch: return GenerateNumber(6);
            case CustomValue.SerialNumber: return GenerateNumber(18);
            // Next() never returns a negative number, so the remainder is 0 or 1 and the level is
            // "2" or "3".
            case CustomValue.Level: return $"{2+(rnd.Next()%2)}";
            case CustomValue.TNVED: return GenerateNumber(4);
            // Uses the current culture's short date pattern, so the text depends on the machine's
            // settings.
            case CustomValue.DateNow: return System.DateTime.Now.ToShortDateString();
            case CustomValue.SSCC: return "(00)" + GenerateNumber(18);
            }
            return string.Empty;
        }
    }
}
