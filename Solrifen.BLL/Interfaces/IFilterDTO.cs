namespace Solrifen.BLL.Interfaces
{
    /// <summary>
    /// Marker of the filter DTOs that services take in Count, Find and Delete.
    /// </summary>
    public interface IFilterDTO
    {
    }
}
