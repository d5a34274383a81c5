/*
 * Abstract base the entity DTOs share, so services can pass them around as one type.
 */
using Solrifen.BLL.DTO;

namespace Solrifen.BLL.DTO
{
    public abstract class AbstractDTO
    {
        protected AbstractDTO()
        {
        }
    }
}
