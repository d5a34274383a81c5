using System;

namespace Solrifen.BLL.DTO
{
    /// <summary>
    /// Пакет данных eGais
    /// Аннотация: Класс DTO создан для сериализации данных пакета выгрузки в ФНС/egais.
    /// </summary>
    public class FnsDocumentDTO : AbstractDTO
    {
        /// <summary>
        /// Record identifier of the document.
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// Тип документа 
        /// TURNOVER = 1, BUDGET = 2, QUERY_RESULTS = 3, CONTRACTS_FROM_ORDER = 4, CONTRACTS_TO_ORDER = 5, CONTROL = 6 (DbFnsDocumentType.cs)
        /// </summary>
        public int type { get; set; }
        /// <summary>
        /// Статус 
        /// new = 1, ready_to_export = 2, exported = 3, processing = 4, an_error_occured = 5, completed = 6, incorrect = 7
        /// </summary>
        public byte status { get; set; }
        /// <summary>
        /// id-пользователя, который создал документ для передачи в egais
        /// </summary>
        public int user_id { get; set; }
        /// <summary>
        /// ФИО пользователя, сформировавшего документ в Solrifen 
        /// </summary>
        public string user_name { get; set; }
        /// <summary>
        /// Дата, когда был сформирован документ для выгрузки
        /// </summary>
        public DateTime date { get; set; }
        /// <summary>
        /// тип документа в Solrifen:
        /// 1 1.1-ТТН-F-2014
        /// 2 1.2-ТТН-F-2014
        /// 3 1.3-ТТН-F-2014
        /// 4 2.1-ТТН-КО-У-F-2016
        /// 5 2.2-ТТН-КО-У-F-2016
        /// 6 3.1-ТТН-В-F2016
        /// 7 3.2-ТТН-В-F2016
        /// 8 4.1-ТТН-ВХ-F-2016
        /// 9 4.2-ТТН-ВХ-F-2016
        /// 10 5.1-ТТН-ВЗ-F-2016
        /// 11 5.2-ТТН-ВЗ-F-2016
        /// 12 9-ДПУ
        /// 13 Запрос списка остатков
        /// 14 Запрос отчета о производстве и обороте товаров
        /// 15 Ответ на запрос об оборотах
        /// </summary>
        public int? doc_type { get; set; }
        /// <summary>
        /// Номер документа в системе Solrifen, с которого отгрузка
        /// </summary>
        public string doc_number { get; set; }
        /// <summary>
        /// Дата документа в системе Solrifen, с которого отгрузка
        /// </summary>
        public DateTime? doc_date { get; set; }
        /// <summary>
        /// Направление 
        /// NONE = 0, OUTGOING = 1, INCOMING = 2, RETURN = 3 (DbFnsDocumentDirection.cs)
        /// </summary>
        public int direction { get; set; }
        /// <summary>
        /// Идентификатор источника
        /// </summary>
        public int source_id { get; set; }

        /// <summary>
        /// Тип источника
        /// </summary>
        public int source_type { get; set; }
        /// <summary>
        /// Параметр
        /// </summary>
        public string parameter { get; set; }
        /// <summary>
        /// Тип оборота 
        /// PRIHOD = 1, RASHOD = 2, OSTATOK = 3 (DbFnsDocAlcoTurnoverType.cs)
        /// </summary>
        public int? turnover_type { get; set; }
        /// <summary>
        /// Тип информации остатков алкопродукции 
        /// ADD = 1, REPL = 2 (DbFnsDocAlcoBudgetType.cs)
        /// </summary>
        public int? budget_type { get; set; }
        /// <summary>
        /// Тип контракта 
        /// CONTRACT_PROVIDER = 1, CONTRACT_CONSIGNEE = 2 (DbFnsDocAlcoContractType.cs)
        /// </summary>
        public int? contract_type { get; set; }
        /// <summary>
        /// Тип контроля пресечения 
        /// BLOCK = 1, UNBLOCK = 2, RETURN = 3 (DbFnsDocAlcoControlType.cs)
        /// </summary>
        public int? control_type { get; set; }
        /// <summary>
        /// Получатель 
        /// PROVIDER = 1, CONSIGNEE = 2, BOTH = 3 (DbFnsDocAlcoReceiverType.cs)
        /// </summary>
        public int? receiver_type { get; set; }
    }
}
