/*
 * Holds a medicine's product data for editing, validating the GTIN format and the shelf-life
 * range.
 */
using System.ComponentModel.DataAnnotations;

namespace Solrifen.WEB.Demo.Models
{
    public class MedicineViewModel
    {
        public int id { get; set; }

        [Required(ErrorMessage = "Обязательное поле")]
        [Display(Name = "GTIN")]
        [RegularExpression("^[0-9]{14}$", ErrorMessage = "Неверный формат (ожидается 14 цифр)")]
        public string gtin { get; set; }

        [Display(Name = "Номенклатура")]
        [StringLength(255, ErrorMessage = "Превышен лимит 255 символов")]
        public string name { get; set; }

        /// <summary>
        /// The range starts at 1, so the default 0 fails validation and a value must be entered;
        /// 65535 is the upper limit.
        /// </summary>
        [Display(Name = "Срок хранения")]
        [Range(1, 65535, ErrorMessage = "Укажите значение от 1 до 65535")]
        public int product_shelf_life { get; set; }
    }
}
