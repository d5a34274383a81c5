using System;

namespace Solrifen.DAL.Entities
{
    /// <summary>
    /// Класс для статистической информации по партиям. Каждый объект соответствует определённой дате и статусу партии
    /// </summary>
    public partial class StatisticsItem
    {
        /// <summary>
        /// Дата
        /// </summary>
        public DateTime date { get; set; }

        /// <summary>
        /// Количество партий
        /// </summary>
        public int count { get; set; }

        /// <summary>
        /// Статус
        /// </summary>
        public int status { get; set; }
    }
}
