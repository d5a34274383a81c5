/*
 * Describes contract type codes as display text of the form "[code] name". The enum values equal
 * the codes themselves. The int overload casts straight to eType and delegates, so stored integers
 * need no translation table.
 */
namespace Solrifen.BLL.Logic {
    /// <summary>
    /// Типы контрактов (ФНС)
    /// </summary>
    public static class FnsContractType {

        /// <summary>
        /// Values start at 1, so code 0 and anything above 6 are not members.
        /// </summary>
        public enum eType {
            PurchaseSale = 1,                        //Купля продажа
            Comission = 2,                      //Комиссия
            AgencyAgreement = 3,                        //Агентский договор
            FreeOfChargeTransfer = 4,                   //Передача на безвозмездной основе
            ReturnToContractManufacturer = 5,           //Возврат контрактному производителю
            PublicDrugProvision = 6,                    //Государственное лекарственное обеспечение
        }

        /// <summary>
        /// There is no range check: an undefined code such as 7 passes through the cast and comes
        /// back as an empty string.
        /// </summary>
        public static string Description(int type) {
            return Description((eType)type);
        }

        /// <summary>
        /// Возвращает описание Типа контракта по коду согласно структуре ФНС
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string Description(eType type) {
            // The empty start value is what undefined codes return. Each case puts the numeric
            // code in brackets; for example, 3 gives "[3] Агентский договор".
            string s = "";
            switch (type) {
                case eType.PurchaseSale:
                    s = string.Format("[{0}] Купля продажа", (int)type);
                    break;
                case eType.Comission:
                    s = string.Format("[{0}] Комиссия", (int)type);
                    break;
                case eType.AgencyAgreement:
                    s = string.Format("[{0}] Агентский договор", (int)type);
                    break;
                case eType.FreeOfChargeTransfer:
                    s = string.Format("[{0}] Передача на безвозмездной основе", (int)type);
                    break;
                case eType.ReturnToContractManufacturer:
                    s = string.Format("[{0}] Возврат контрактному производителю", (int)type);
                    break;
                case eType.PublicDrugProvision:
                    s = string.Format("[{0}] Государственное лекарственное обеспечение", (int)type);
                    break;
            }
            return s;
        }
    }
}
