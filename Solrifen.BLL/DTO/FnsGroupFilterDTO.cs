/*
 * Declares no criteria; it only implements IFilterDTO for group queries.
 */
using Solrifen.BLL.Interfaces;

namespace Solrifen.BLL.DTO
{
    public class FnsGroupFilterDTO: IFilterDTO
    {
        public FnsGroupFilterDTO()
        {
            
        }
    }
}
