/*
 * Contract for reading and updating one settings DTO; disposable.
 */
using System;
using Solrifen.BLL.DTO;

namespace Solrifen.BLL.Interfaces
{
    public interface ISettingsService:IDisposable
    {
        SettingsDTO Get();

        void Update(SettingsDTO dto);
    }
}
