namespace Solrifen.BLL.DTO
{
    /// <summary>
    /// Аннотация: Класс DTO создан для сериализации данных из таблицы MIS.product,
    /// в которой хранится общая информация о продукции (продукция с одинаковым GTIN считается одинаковой) 
    /// </summary>
    public class MedicineDTO : AbstractDTO
    {
        /// <summary>
        /// Record identifier of the product.
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// Наименование продукции 
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// Поле glin не должно содержать пробелы
        /// </summary>
        public string gtin { get; set; }

        /// <summary>
        /// Nullable shelf life; null means none is recorded, unlike the non-null product_shelf_life
        /// in ProductionDTO.
        /// </summary>
        public int? product_shelf_life { get; set; }
    }
}
