namespace Solrifen.BLL.DTO
{
    /// <summary>
    /// Аннотация: Класс DTO создан для сериализации фильтра запроса по таблице MIS.product, 
    /// в которой хранится общая информация о продукции (продукция с одинаковым GTIN считается одинаковой)
    /// </summary>
    public class MedicineFilterDTO : Interfaces.IFilterDTO
    {
        /// <summary>
        /// Filter by GTIN; null fields are not applied.
        /// </summary>
        public string gtin { get; set; }
        /// <summary>
        /// Filter by product name.
        /// </summary>
        public string name { get; set; }
    }
}
