/*
 * Labels a document type for display as its number in brackets followed by a Russian name. The int
 * overload casts any value to eType and hands it to the enum overload.
 */
namespace Solrifen.BLL.Logic
{
    public static class DocType
    {
        /// <summary>
        /// Тип документа
        /// </summary>
        public enum eType
        {
            ConformityCertificate = 1,
            ConformityDeclaration = 2,
            Registration = 3,
            Shipment = 4,
        }

        /// <summary>
        /// Возвращает описание типа данных
        /// </summary>
        /// <param name="type">Тип документа</param>
        public static string Description(int type)
        {
            return Description((eType)type);
        }

        /// <summary>
        /// Возвращает описание типа данных
        /// </summary>
        /// <param name="type">Тип документа</param>
        public static string Description(eType type)
        {
            string retVal = "";

            // Only the two conformity types get a label; for example, 2 yields "[2] " followed by
            // the declaration text. Registration, Shipment and unknown values give an empty
            // string.
            switch (type)
            {
                case eType.ConformityCertificate:
                    retVal = $"[{(int)eType.ConformityCertificate}] Cертификат соответствия";
                    break;
                case eType.ConformityDeclaration:
                    retVal = $"[{(int)eType.ConformityDeclaration}] Декларация о соответствии";
                    break;
            }

            return retVal;
        }
    }
}
