using Solrifen.BLL.DTO;
using Solrifen.BLL.Logic;
using System;
using System.Collections.Generic;

namespace StatisticCollector
{
    /// <summary>
    /// Внутреннее представление упаковки
    /// </summary>
    class stSn : AstBox
    {
        /// <summary>
        /// The Collection assignment goes to the hiding property, whose setter does nothing.
        /// </summary>
        public stSn(SnDTO s)
        {
            this.BatchId = s.batch_id;
            Id = s.id;
            Serial = s.serial;
            Status = Solrifen.BLL.Logic.PackageStatus.Description(s.status);
            CreateDate = s.date;
            ProductShelfDate = s.product_shelf_date;
            Collection = new List<ICollectible>();
        }

        /// <summary>
        /// Упаковка не содержит вложенности
        /// </summary>
        public new List<ICollectible> Collection { get
            {
                return null;
            }
            set
            {
            }
        }
        // Серийный номер упаковки
        public string Serial { get; }

        // Статус в виде строки
        public string Status { get; }

        /// <summary>
        /// Дата создания
        /// </summary>
        public DateTime CreateDate { get; }
        /// <summary>
        /// Срок годности продукта
        /// </summary>
        public DateTime? ProductShelfDate { get; }
    }
}
