/*
 * Contract for nodes of the packaging tree: the collector adds children through Collection and
 * matches them by Id and BatchId, and the batch drives both writers through it.
 */
using OfficeOpenXml;
using System.Collections.Generic;

namespace StatisticCollector
{
    /// <summary>
    /// Представление внутренних сущностей статистики
    /// </summary>
    interface ICollectible
    {
        List<ICollectible> Collection { get; set; }

        string ToCsv();

        string ToCsv(string predicate);

        void ToXls(ExcelWorksheet worksheet);

        int Id { get; }

        void CollectAttributes();

        string GetName();

        int Nesting { get; set; }

        int BatchId { get; }
    }
}
