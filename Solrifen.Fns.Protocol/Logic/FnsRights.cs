namespace Solrifen.Fns.Protocol.Logic
{
    /// <summary>
    /// Класс описывает все типы прав доступа к функциям тестового портала
    /// </summary>
    public static class FnsRights
    {
        /// <summary>
        /// The member order fixes the underlying numbers, starting at 0, so insert new rights only
        /// at the end if the numbers are stored or sent.
        /// </summary>
        public enum eType
        {
            /// <summary>
            /// доступ к загрузке документов на сервер
            /// </summary>
            UPLOAD_DOCUMENT,
            /// <summary>
            /// доступ к просмотру исходящего реестра документов
            /// </summary>
            OUTCOME_LIST,
            /// <summary>
            /// доступ к просмотру входящего реестра документов
            /// </summary>
            INCOME_LIST,
            /// <summary>
            /// доступ к скачиванию документов с сервера
            /// </summary>
            DOWNLOAD_DOCUMENT,
            /// <summary>
            /// доступ к управлению группами учетных записей
            /// </summary>
            MANAGE_ACCOUNTS,
            /// <summary>
            /// доступ к просмотру наименований групп учетных записей, списков прав, списков пользователей
            /// </summary>
            VIEW_ACCOUNTS,
            /// <summary>
            /// доступ к просмотру всего реестра участников оборота, а также к экспорту данных в формат xml
            /// </summary>
            REESTR_ALL,
            /// <summary>
            /// доступ к просмотру реестра участников оборота, а также к экспорту данных в формат xml в рамках федерального субъекта
            /// </summary>
            REESTR_FEDERAL_SUBJECT,
            /// <summary>
            /// доступ к просмотру реестра ЕГРЮЛ
            /// </summary>
            REESTR_EGRUL,
            /// <summary>
            /// доступ к просмотру реестра ЕГРИП
            /// </summary>
            REESTR_EGRIP,
            /// <summary>
            /// доступ к просмотру реестра ОРРЛП
            /// </summary>
            REESTR_REFP,
            /// <summary>
            /// доступ к просмотру реестра ДОПУСК
            /// </summary>
            REESTR_DUES,
            /// <summary>
            /// доступ к просмотру реестра ЛИЦЕНЗИИ-ПРОИЗВОДСТВО
            /// </summary>
            REESTR_PROD_LICENSES,
            /// <summary>
            /// доступ к просмотру реестра ЛИЦЕНЗИИ-АПТЕЧНАЯ_ДЕЯТЕЛЬНОСТЬ
            /// </summary>
            REESTR_PHARM_LICENSES,
            /// <summary>
            /// доступ к просмотру реестра ЕСКЛП
            /// </summary>
            REESTR_ESKLP,
            /// <summary>
            /// доступ к просмотру реестра GS1
            /// </summary>
            REESTR_GS1,
            /// <summary>
            /// доступ к просмотру реестра ФИАС
            /// </summary>
            REESTR_FIAS
        }
    }
}
