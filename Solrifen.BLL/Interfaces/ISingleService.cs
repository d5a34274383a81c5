/*
 * Same get-and-update shape as the settings service, typed with AbstractDTO.
 */
using System;
using Solrifen.BLL.DTO;

namespace Solrifen.BLL.Interfaces
{
    public interface ISingleService : IDisposable
    {
        AbstractDTO Get();

        void Update(AbstractDTO dto);
    }
}
