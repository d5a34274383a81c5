/*
 * Holds a relabeling document with its warehouse, batch and list of old-to-new serial pairs.
 */
using System.Collections.Generic;

namespace Solrifen.BLL.DTO
{
    public class WarehouseRelabelingDTO: AbstractDTO
    {
        /// <summary>
        /// The pair list is created here, so it starts empty.
        /// </summary>
        public WarehouseRelabelingDTO()
        {
            relabeling2item = new List<WarehouseRelabeling2itemDTO>();
        }
        public int id { get; set; }
        public List<WarehouseRelabeling2itemDTO> relabeling2item { get; set; }
        public virtual WarehouseDTO warehouse { get; set; }
        public virtual BatchDTO batch { get; set; }

    }
}
