/*
 * Holds a destruction document's date, number and method code, with references to its warehouse
 * and its move-to-destruction document.
 */
using System;

namespace Solrifen.BLL.DTO
{
    public class WarehouseDestructionDTO: AbstractDTO
    {
        public WarehouseDestructionDTO()
        {
        }
        public int id { get; set; }
        public DateTime doc_date { get; set; }
        public string doc_number { get; set; }
        public int destruction_method { get; set; }
        public virtual WarehouseDTO warehouse { get; set; }
        public virtual WarehouseMoveDestructionDTO move_destruction { get; set; }
    }
}
