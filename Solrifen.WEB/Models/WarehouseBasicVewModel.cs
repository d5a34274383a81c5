namespace Solrifen.WEB.Models
{
    /// <summary>
    /// Базовая модель складской операции
    /// </summary>
    public class WarehouseBasicVewModel
    {
    }
}
