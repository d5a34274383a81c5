/*
 * Display labels for GS1 application identifiers, each giving the identifier in brackets, a
 * caption and the data format in parentheses.
 */
namespace Solrifen.Protocol.Logic
{
    public static class ArticleFieldsDictionary
    {
        /// <summary>
        /// N14 means exactly 14 digits; X..20 means up to 20 alphanumeric characters, and N..8 up
        /// to 8 digits.
        /// </summary>
        public const string GTIN = "[01] GTIN (N14)";
        public const string Batch = "[10] Batch or Lot Number (X..20)";
        public const string ProductionDate = "[11] Production Date (N6)";
        public const string ExpirationDate = "[17] Expiration Date (N6)";
        public const string CountTradeItems = "[37] Count of Trade Items (N..8)";
        public const string CountOfItems = "[30] Count of Items (N..8)";
        public const string TNVED = "[240] Additional Item Identification (X..30)";
        public const string CompanyInternalInformation1 = "[91] Company Internal Information (X..30)";
        public const string CompanyInternalInformation2 = "[92] Company Internal Information (X..90)";
    }
}
