using Solrifen.BLL.Interfaces;
using System.Collections.Generic;

namespace Solrifen.BLL.DTO
{
    /// <summary>
    /// Each null list or flag means that criterion is not applied.
    /// </summary>
    public class FnsUserFilterDTO:IFilterDTO
    {
        public FnsUserFilterDTO()
        {
            id_list = null;
            is_default = null;
            status_list = null;
        }
        public IEnumerable<int> id_list { get; set; }//Список id УЗ ФНС

        public bool? is_default { get; set; }//Флаг, указывающий на то, что это тестовая УЗ, которая используется по умолчанию

        public IEnumerable<int> status_list { get; set; }//Список статусов УЗ

    }
}
