/*
 * Case node of the tree: carries a serial, a capacity and a status text, and lists the wrappers
 * and packs placed in it.
 */
using Solrifen.BLL.DTO;
using Solrifen.BLL.Logic;
using System.Collections.Generic;

namespace StatisticCollector
{
    /// <summary>
    /// Внутреннее представление гофрокороба
    /// </summary>
    class stCase : AstBox
    {
        /// <summary>
        /// Id is what wrappers and packs match with parent_id; Serial, Size and Status share
        /// columns with the same-named properties of other nodes.
        /// </summary>
        public stCase(CaseDTO c)
        {
            this.Id = c.id;
            this.BatchId = c.batch_id;
            Status = Solrifen.BLL.Logic.PackageStatus.Description(c.status);
            Serial = c.serial;
            Size = c.size;
            Collection = new List<ICollectible>();
        }

        // Серийный номер гофрокороба
        public string Serial { get; }

        // Вместимость
        public int? Size { get; }

        // Статус в виде строки
        public string Status { get; }

        public override string GetName()
        {
            return "Гофрокороб";
        }

    }
}
