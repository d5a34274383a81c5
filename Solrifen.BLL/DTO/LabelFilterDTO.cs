/*
 * Filter for labels that carries only a name to search by.
 */
namespace Solrifen.BLL.DTO
{
    public class LabelFilterDTO : Interfaces.IFilterDTO
    {
        public string name { get; set; }
    }
}
