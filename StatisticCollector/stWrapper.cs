/*
 * Wrapper node carrying a serial, a capacity and a status text; its only children are packs,
 * collected by parent_id.
 */
using Solrifen.BLL.DTO;
using Solrifen.BLL.Logic;
using System.Collections.Generic;

namespace StatisticCollector
{
    /// <summary>
    /// Внутреннее представление бандероли
    /// </summary>
    class stWrapper : AstBox
    {
        /// <summary>
        /// Id is what packs match their parent_id against, within the batch given by BatchId.
        /// </summary>
        public stWrapper(WrapperDTO w)
        {
            this.BatchId = w.batch_id;
            Id = w.id;
            Serial = w.serial;
            Status = Solrifen.BLL.Logic.PackageStatus.Description(w.status);
            Size = w.size;
            Collection = new List<ICollectible>();
        }

        // Серийный номер бандероли
        public string Serial { get; }
        /// <summary>
        /// This name is written in the node's row, in the column set by its nesting depth.
        /// </summary>
        public override string GetName()
        {
            return "Бандероль";
        }

        // Вместимость
        public int? Size { get; }

        // Статус в виде строки
        public string Status { get; }
    }
}
