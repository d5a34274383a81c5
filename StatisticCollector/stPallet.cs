/*
 * Pallet node, the only kind collected directly under a batch; it carries a serial, a capacity and
 * a status text, and lists cases, wrappers and packs.
 */
using Solrifen.BLL.DTO;
using Solrifen.BLL.Logic;
using System.Collections.Generic;

namespace StatisticCollector
{
    /// <summary>
    /// Внутренее представление паллеты
    /// </summary>
    class stPallet : AstBox
    {
        /// <summary>
        /// Status is stored as text from PackageStatus.Description, and that text is looked up in
        /// the translation table again when written.
        /// </summary>
        public stPallet(PalletDTO p)
        {
            this.BatchId = p.batch_id;
            Id = p.id;
            Serial = p.serial;
            Status = Solrifen.BLL.Logic.PackageStatus.Description(p.status);
            Size = p.size;
            Collection = new List<ICollectible>();
        }

        // Серийный номер паллеты
        public string Serial { get; }

        // Вместимость
        public int? Size { get; }

        // Статус в виде строки
        public string Status { get; }

        public override string GetName()
        {
            return "Паллета";
        }
    }
}
