namespace Solrifen.ZPL.Protocol.Enums
{
    /// <summary>
    /// Host query codes; each member name is the two-letter query code.
    /// </summary>
    public enum HostQueryType
    {
        /// <summary>
        /// Состояние формата
        /// </summary>
        ES,
        /// <summary>
        /// Ident
        /// </summary>
        HA,
        /// <summary>
        /// LCD-экран
        /// </summary>
        JT,
        /// <summary>
        /// Предыдущие инструкции
        /// </summary>
        MA,
        /// <summary>
        /// Идентификатор модели
        /// </summary>
        MI,
        /// <summary>
        /// Объект
        /// </summary>
        OD,
        /// <summary>
        /// Статус печати
        /// </summary>
        PH,
        /// <summary>
        /// Current pitch = состояние перфорации
        /// </summary>
        PP,
        /// <summary>
        /// Серийный №
        /// </summary>
        SN,
        /// <summary>
        /// Конфигурация прошивки и сетевая конфигурация
        /// </summary>
        UI
    };
}
