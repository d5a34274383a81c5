/*
 * Declares no criteria; it only implements IFilterDTO for repack package queries.
 */
using Solrifen.BLL.Interfaces;

namespace Solrifen.BLL.DTO
{
    public class WarehouseRepack2packageFilterDTO: IFilterDTO
    {
    }
}
